namespace ALLATIA.WinUtil
{
    /// <summary>
    /// A threshold row of the query definition, shown as a Control.
    /// </summary>
    public interface IRowQuery
    {
        /// <summary>Fills the row from its colour map entry.</summary>
        void UpdateData();
    }
}
