namespace ALLATIA.Core.SystemInfo
{
    public static class SystemTypes
    {
        /// <summary>
        /// System type numbers of the transmitters that mark the ranges the engine numbers apart
        /// (Studies.Fortran.Transmitters.GetSystemKey).
        /// </summary>
        public enum OpType : uint
        {
            UMTS = 5,
            TETRA = 9,
            WR138 = 17,
            TICO = 18,
            TICO_HDR = 19,
            LTE = 20
        }
    }
}
