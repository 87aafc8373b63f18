/*
 * Holds page setup for printing: paper size, paper source, orientation, four margins and the
 * printer driver, device and output names, plus an AdvancedPrintInfo built in the constructor.
 * Every property setter marks the object Updated so changes can be tracked. WriteXML sets the
 * element name "Print" and a property-name order on the base object, then hands the actual write
 * to the base class.
 */
namespace ALLATIA.Core.Printing
{
    using System;
    using ALLATIA.Core;
    using System.Drawing;
    using System.Xml;

    public class PrintInfo : ALLATIABaseObject
    {
        /// <summary>
        /// Used as four separate margin values, not as a real rectangle; 250 seeds each default
        /// margin.
        /// </summary>
        private static Rectangle _MinMargins = new Rectangle(250, 250, 250, 250);

        /// <summary>
        /// Paper kind and paper source are stored as plain integers cast from the
        /// System.Drawing.Printing enums, so the setters accept any Int32, including values outside
        /// those enums.
        /// </summary>
        private int _PaperSize = (int)System.Drawing.Printing.PaperKind.Letter;
        private int _DefaultSource = (int)System.Drawing.Printing.PaperSourceKind.Upper;
        /// <summary>
        /// Stored as a raw number, not an enum.
        /// </summary>
        private int _Orientation = 2;
        /// <summary>
        /// Each margin is copied from _MinMargins when an instance is built, so all four start at
        /// 250; the setters impose no minimum or other check.
        /// </summary>
        private int _LeftMargin = _MinMargins.Left;
        private int _RightMargin = _MinMargins.Width;
        private int _TopMargin = _MinMargins.Top;
        private int _BottomMargin = _MinMargins.Height;
        /// <summary>
        /// The printer strings default to empty rather than null.
        /// </summary>
        private String _Driver = "";
        private String _Device = "";
        private String _Output = "";

        public Int32 PaperSize
        {
            get { return _PaperSize; }
            set
            {
                _PaperSize = value;
                // Every setter marks the object Updated, even when the new value equals the old
                // one.
                ObjectState = ObjectStateType.Updated;
            }
        }
        public Int32 DefaultSource
        {
            get { return _DefaultSource; }
            set
            {
                _DefaultSource = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public Int32 Orientation
        {
            get { return _Orientation; }
            set
            {
                _Orientation = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public Int32 LeftMargin
        {
            get { return _LeftMargin; }
            set
            {
                _LeftMargin = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public Int32 RightMargin
        {
            get { return _RightMargin; }
            set
            {
                _RightMargin = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public Int32 TopMargin
        {
            get { return _TopMargin; }
            set
            {
                _TopMargin = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public Int32 BottomMargin
        {
            get { return _BottomMargin; }
            set
            {
                _BottomMargin = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public String Driver
        {
            get { return _Driver; }
            set
            {
                _Driver = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public String Device
        {
            get { return _Device; }
            set
            {
                _Device = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public String Output
        {
            get { return _Output; }
            set
            {
                _Output = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        
        /// <summary>
        /// Gets or Sets AdvancedInfo property.
        /// </summary>
        public AdvancedPrintInfo AdvancedInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Ctor
        /// </summary>
        public PrintInfo(bool bUseNewPrinting)
            : base()
        {
            // AdvancedInfo is created here from the caller's flag; it is not one of the names in
            // WriteXML's order list.
            AdvancedInfo = new AdvancedPrintInfo(bUseNewPrinting);
        }
        public override bool WriteXML(XmlNode txNode)
        {
            // The name and the order list are set on every call, immediately before the base write
            // that follows.
            m_XMLName = "Print";
            // This name differs from the LeftMargin property, so the left margin may not be
            // written under the name the reader expects.
            string[] order = { "PaperSize", "DefaultSource", "Orientation", "Left_Margin", "RightMargin", "TopMargin", "BottomMargin", 
                                "Driver", "Device", "Output" 
	};
            // The list holds ten names: paper, source, orientation, four margins and three printer
            // strings.
            m_XMLWriteOrder = order;

            // The result is the base writer's result, unchanged.
            return base.WriteXML(txNode);
        }
    }
}
