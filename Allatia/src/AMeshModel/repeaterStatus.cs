/*
 * Groups small helper types: per-repeater status flags with two enums, records describing a
 * parent's children and a child-to-parent swap, and two static timers. SWR measures the time since
 * Start and shows it in a message box. SW keeps static start times and a string builder and
 * formats spans the same way.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace AMeshModel
{
    class repeaterStatus
    {
        /// <summary>
        /// Values count up from useless = 0.
        /// </summary>
        public enum BaseStatus
        {
            useless = 0,
            bridgingOnly,
            baseChain,
            baseChainLoaded,
        }

        public enum RepeaterStudyType
        {
            /// <summary>
            /// Numbering starts at 1, so the default value 0 matches no named member.
            /// </summary>
            noOptional = 1,
            useOptional,
            useOptionalx,
        }

        internal bool isBridge = false;
        internal bool isBase = false;
        internal bool isActiveBase = false;
        internal bool isOptional = false;
        internal bool neededForConnectivity = false;
        internal bool inCurrentSolution = false;
        internal int priority;
        BaseStatus baseStat;
    }

    /// <summary>
    /// Records a parent position, its load and its child count.
    /// </summary>
    class ShedChildren
    {
        internal int parentPosition;
        internal int loading;
        internal int numChildren;
        internal ShedChildren(int parPos, int loaded, int numchild)
        {
            parentPosition = parPos;
            loading = loaded;
            numChildren = numchild;
        }

        override public string ToString()
        {
            return "#child=" + numChildren.ToString()+" parPos="+parentPosition.ToString()+" load="+loading.ToString();
        }
    }

    /// <summary>
    /// Records a child with its load and a parent with its capacity, for weighing a move between
    /// them.
    /// </summary>
    class ShedSwap
    {
        internal int child;
        internal int childLoad;
        internal int parent;
        internal int parentCapacity;
        internal ShedSwap(int c, int cl, int p, int pc)
        {
            child = c;
            childLoad = cl;
            parent = p;
            parentCapacity = pc;
        }

        override public string ToString()
        {
            return "c=" + child.ToString() + " p=" + parent.ToString() + " load=" + childLoad.ToString() + " capacity=" + parentCapacity.ToString();
        }
    }
    class quickCalcHelperClasses
    {
    }

    public class SWR
    {
        static DateTime wasNow;

        /// <summary>
        /// Must be called before GetEllapsedTime; otherwise wasNow still holds its default value.
        /// </summary>
        public static void Start()
        {
            wasNow = DateTime.Now;
        }

        public static void GetEllapsedTime(string mes)
        {
            TimeSpan diff = DateTime.Now - wasNow;

            // Hours and days are not counted: 1 h 2 min 3.5 s reports 123.5.
            double secondsf = diff.Minutes * 60 + diff.Seconds + 0.001 * (diff.Milliseconds % 1000);

            MessageBox.Show(mes + secondsf.ToString("f6"));

        }
    }


    public class SW
    {
        static DateTime wasNow = DateTime.Now;
        static DateTime zeroTime = DateTime.Now;
        static StringBuilder sb;

        public static void TimeNow(string s, int val)
        {
        }
        public static void TimeNow(string s, int val, string t, int val2)
        {

        }

        /// <summary>
        /// Same conversion as SWR, returned with a leading space and six decimals.
        /// </summary>
        static string FTS(TimeSpan diff)
        {
            double secondsf = diff.Minutes * 60 + diff.Seconds + 0.001 * (diff.Milliseconds % 1000);
            return " " + secondsf.ToString("f6");
        }
        public static void TimeNow(string sevent, bool reset = false)
        {
        }

        public static void TimeNowDone()
        {

        }
    }
}
