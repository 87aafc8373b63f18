namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    /// <summary>
    /// Defined in RaysToReport, and in the file RayDat.h
    /// </summary>
    /// <remarks> 
    /// since file has gaps with stuff we dont need, it seems, just define type 
    /// </remarks>
    public class raysDatHead
    {



        /// <summary>
        /// Left at zero unless set elsewhere, unlike the spread fields that are initialised
        /// explicitly.
        /// </summary>
        internal int numImpulse;             //!< for 5040 rays, stores 1
        internal double h_rms_delayspread_ns = 0;   //!< rms delay spread (root mean square average)
        internal double v_rms_delayspread_ns = 0;
        internal double h_angular_delayspread = 0;  //!< in degrees
        internal double v_angular_delayspread = 0;


        /// <summary>
        /// Defaults to vertical polarisation when not set.
        /// </summary>
        internal bool pol_isV = true;
    }
}
