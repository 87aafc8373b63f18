using System.Windows.Forms;

namespace ALLATIA.WinUtil
{
    /// <summary>
    /// A NumericUpDown whose Value clamps to [Minimum, Maximum] instead of throwing.
    /// </summary>
    public class SafeNumericUpDown : NumericUpDown
    {
        public new decimal Value
        {
            get { return base.Value; }
            set
            {
                if (value < Minimum)
                    value = Minimum;
                else if (value > Maximum)
                    value = Maximum;
                base.Value = value;
            }
        }
    }
}
