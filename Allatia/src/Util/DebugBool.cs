namespace ALLATIA.Util
{
    /// <summary>
    /// A flag for self-test code to record a failure in.
    /// </summary>
    public class DebugBool
    {
        public bool Value;
    }
}
