/*
 * Carries one receiver's received power and delay spread per polarization out of GetGridData;
 * -333.3 stays when no ray is found.
 */
namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    public class SignalAndDelay
    {
        public double signalH = -333.3;
        public double signalV = -333.3;
        public double delayH;
        public double delayV;
        
    }
}
