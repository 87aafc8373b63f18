namespace ALLATIA.Core.DatabaseInfo
{
    /// <summary>
    /// One data source of a database setting: its path and whether it is used. The Type written
    /// first is the subclass's.
    /// </summary>
    public class DataSource : ALLATIABaseObject
    {
        private string _Path = "";
        private bool _Active = true;

        public DataSource(string source, bool bIsActive)
        {
            _Path = source;
            _Active = bIsActive;
            m_XMLWriteOrder = new string[] { "Type", "Path", "Active" };
        }

        public string Path
        {
            get { return _Path; }
            set { _Path = value; ObjectState = ObjectStateType.Updated; }
        }

        public bool Active
        {
            get { return _Active; }
            set { _Active = value; ObjectState = ObjectStateType.Updated; }
        }

        public void Activate(bool bActive)
        {
            Active = bActive;
        }
    }

    /// <summary>
    /// The building DAS database section of project.prj.xml.
    /// </summary>
    public class BuildingDASDatabase : ALLATIABaseObject
    {
        public BuildingDASDatabase()
        {
            m_XMLName = "BuildingDASDatabase";
        }
    }
}
