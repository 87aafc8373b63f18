namespace ALLATIA.WinUtil
{
    /// <summary>
    /// One row of a list filter: Filter is "Include And", "Include Or" or "Exclude"; Condition is
    /// one of = != &lt; &gt; &lt;= &gt;=; DataType is string, int, long, float or double.
    /// </summary>
    public class FilterCondition
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public string Filter { get; set; }
        public string Condition { get; set; }
        public string ConditionValue { get; set; }
        public string DataType { get; set; }
        public bool IsAnd { get; set; }
    }
}
