namespace _Mgr4AllatiaCsUtils
{
    /// <summary>
    /// The developer's check of the utility kernel: the working paths and the state of each of its
    /// databases, one status window after another.
    /// </summary>
    public static class Tester
    {
        public static void Run()
        {
            allatia.projectUtils.PathsForSigPro.ShowWorkingPaths();
            allatia.terrain.Singleton.StatusDisplay();
            allatia.groundCover.Singleton.StatusDisplay();
            allatia.gcvrAttn.Singleton.StatusDisplay();
            allatia.features.Singleton.StatusDisplay();
            allatia.antenna.Singleton.StatusDisplay();
            allatia.demographics.Singleton.StatusDisplay();
            allatia.traffic.Singleton.StatusDisplay();
        }
    }
}
