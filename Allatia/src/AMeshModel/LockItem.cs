/*
 * Holds one meter's lock record (id, sector and status text) and derives a locked flag from the
 * status text. The constructor or parseLine fills it, and ToString writes the fields back in the
 * same comma order.
 */
using System;

namespace AMeshModel
{
    public class LockItem
    {
        public int meterID;
        public bool Locked { get { return locked; } set { locked = value; } }
        public string sector = "";
        /// <summary>
        /// The defaults "L" and true agree, so an object from the parameterless constructor counts
        /// as locked.
        /// </summary>
        private string lockStatus = "L";
        private bool locked = true;

        public LockItem() { }
        public LockItem(int mi, string sec, string status = "locked")
        {
            meterID = mi;
            sector = sec;
            lockStatus = status;
            locked = isLocked(status);
        }
        internal bool parseLine(string lineIn )
        {
            string[] lineSplit = lineIn.Split(',');
            // Fields after the third are ignored.
            if( lineSplit.Length < 3)
            {
                return false;
            }
            if( !int.TryParse( lineSplit[0], out meterID))
            {
                return false;
            }
            sector = lineSplit[1].Trim();
            lockStatus = lineSplit[2].Trim();
            locked = isLocked(lockStatus);
            return true;
        }
        /// <summary>
        /// Only the first character decides. For example, "  Unlocked" is trimmed and gives false,
        /// and a whitespace-only text trims to empty and gives true.
        /// </summary>
        private static bool isLocked( string locktemp)
        {
            if (string.IsNullOrEmpty(locktemp))
            {
                return true;
            }
            if (locktemp[0] == 'l')
            {
                return true;
            }
            if (locktemp[0] == 'L')
            {
                return true;
            }
            if (locktemp[0] == 'u')
            {
                return false;
            }
            if (locktemp[0] == 'U')
            {
                return false;
            }
            if (locktemp[0] == ' ')
            {
                return isLocked(locktemp.Trim());
            }
            // Any other leading character counts as unlocked.
            return false;
        }

        public override string ToString()
        {
            return meterID.ToString() + ", " + sector + ", " + lockStatus;
        }
    }
}
