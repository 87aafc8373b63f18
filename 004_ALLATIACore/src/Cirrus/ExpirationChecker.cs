namespace ALLATIA.Core.Cirrus
{
    /// <summary>
    /// Plain stand-in for the licence and maintenance-agreement expiry service the frame asks at
    /// start-up. There is no licence record to read, so it always answers that something is
    /// expiring, and the frame shows its expiration notice.
    /// </summary>
    public class ExpirationChecker
    {
        public bool IsAnythingExpiring()
        {
            return true;
        }
    }
}
