/*
 * Holds a one-second sleep constant and an empty constructor.
 */
namespace BraleVio.Studies.Link
{
    public class PingThread
    {
        #region Constants

        const int _sleepTimeInMill = 1000;

        #endregion
        public PingThread()
        {

        }
    }
}
