/*
 * Shows a fixed-size Windows Forms dialog for editing a bitmap's width and height as percentages
 * of the screen, a text label, the label's font and colour, and two use-bitmap/use-text check
 * boxes. The static Run methods take a SendCommand XML string and parse its attributes into
 * starting values. They then show the dialog modally, write the edited values back into the same
 * document with command set to ok or cancel, and return it serialized. Width and height are kept
 * as fractions and shown multiplied by 100, and OK divides them back. The chosen font and colour
 * live in static fields shared by every instance and readable through getColor and getFont.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace BraleVio
{
    /// <summary>
    /// A modal editor whose values are read back through its properties after ShowDialog returns.
    /// </summary>
    public class EditBMPDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fractions of the screen size; the width and height boxes show these times 100, so 0.5
        /// appears as 50.
        /// </summary>
        private double bmpWidth;
        private double bmpHeight;
        private string text_label;
        /// <summary>
        /// Cached check-box states; the CheckBMP and CheckText getters refresh them from the
        /// controls before returning.
        /// </summary>
        private bool checkBMP;
        private bool checkText;
        private int fontSize;
        private string fontName;
        private int fontStyleFlag;
        /// <summary>
        /// Colour channels as floats; constructors cast them to int for Color.FromArgb, which
        /// throws for any value outside 0 to 255.
        /// </summary>
        private float red;
        private float green;
        private float blue;
        /// <summary>
        /// Static, so the last font chosen in any instance is what getFont returns and what the
        /// next instance's constructor puts on the preview.
        /// </summary>
        private static System.Drawing.Font m_font = new System.Drawing.Font("Arial", 10);
        /// <summary>
        /// Shared by all instances; written through the ColorFore property and the colour button,
        /// read by getColor.
        /// </summary>
        private static Color colorFore;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gb_editBMP;
        private System.Windows.Forms.TextBox tb_width;
        private System.Windows.Forms.Label lb_width;
        private System.Windows.Forms.Label lb_label;
        private System.Windows.Forms.Label lb_screenDescription;
        private System.Windows.Forms.TextBox tb_height;
        private System.Windows.Forms.Label lb_height;
        private System.Windows.Forms.TextBox tb_labelDisplay;
        private System.Windows.Forms.Button bt_font;
        private System.Windows.Forms.Button bt_color;
        private System.Windows.Forms.TextBox tb_label;
        private System.Windows.Forms.CheckBox cb_useText;
        private System.Windows.Forms.CheckBox cb_useBMP;
        private System.Windows.Forms.Button bt_ok;
        private System.Windows.Forms.Button bt_cancel;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.FontDialog fontDialog;

        /// <summary>
        /// Returns the colour last stored through ColorFore, with no instance needed.
        /// </summary>
        public static Color getColor()
        {
            return EditBMPDialog.colorFore;
        }

        public static Font getFont()
        {
            return EditBMPDialog.m_font;
        }


        /// <summary>
        /// The getter copies the preview box's current fore colour into the static field before
        /// returning it, so it reflects a pick made in the colour dialog; the setter updates both.
        /// </summary>
        public Color ColorFore
        {
            get { EditBMPDialog.colorFore = tb_labelDisplay.ForeColor;
            return EditBMPDialog.colorFore; }
            set { EditBMPDialog.colorFore = value; tb_labelDisplay.ForeColor = EditBMPDialog.colorFore; }
        }

        /// <summary>
        /// The getter reads the live check box, so it reports the user's choice even after the
        /// dialog has closed, since a form shown with ShowDialog is hidden rather than disposed on
        /// Close.
        /// </summary>
        public bool CheckBMP
        {
            get {
                checkBMP = cb_useBMP.Checked; return checkBMP;
            }
            set { checkBMP = value; cb_useBMP.Checked = value; }
        }

        public bool CheckText
        {
            get {
                checkText = cb_useText.Checked; return checkText;
            }
            set { checkText = value; cb_useText.Checked = value; }
        }

        /// <summary>
        /// Stores the channel only; the preview colour changes through ColorFore or a constructor,
        /// not through these.
        /// </summary>
        public float Red
        {
            get { return red; }
            set { red = value; }
        }
        public float Green
        {
            get { return green; }
            set { green = value; }
        }

        public float Blue
        {
            get { return blue; }
            set { blue = value; }
        }

        /// <summary>
        /// FontStyle flags held as an int; bt_ok_Click fills it from the preview font's Style.
        /// </summary>
        public int FontSyleFlag
        {
            get { return fontStyleFlag; }
            set { fontStyleFlag = value; }
        }

        public int FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        /// <summary>
        /// The setter stores the fraction and shows it as a percentage with at most two decimals,
        /// e.g. 0.12345 becomes "12.35".
        /// </summary>
        public double BMPHeight
        {
            get { return bmpHeight; }
            set { bmpHeight = value; tb_height.Text = String.Format("{0:#.##}", value * 100); }
        }

        public double BMPWidth
        {
            get { return bmpWidth; }
            set { bmpWidth = value; tb_width.Text = String.Format("{0:#.##}", value * 100); }
        }

        /// <summary>
        /// The getter refreshes the static font from the preview box, so Run writes back the font
        /// the user picked in the font dialog.
        /// </summary>
        public Font M_font
        {
            get { m_font = tb_labelDisplay.Font; return m_font; }
            set { m_font = value; tb_labelDisplay.Font = m_font; }
        }
        
        /// <summary>
        /// The setter fills the label box, whose TextChanged handler then copies the text into the
        /// preview.
        /// </summary>
        public string TextLabel
        {
            get { return text_label; }
            set { text_label = value; tb_label.Text = value; }
        }

        /// <summary>
        /// Used by Run, which fills every value afterwards through the properties.
        /// </summary>
        public EditBMPDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        /// <summary>
        /// Takes no label or font arguments; the preview font comes from the shared static m_font.
        /// </summary>
        public EditBMPDialog(double dWidth, double dHeight, bool isUseBMP, bool isUseText, float redInDouble, float greenInDouble, float blueInDouble)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.bmpWidth = dWidth;
            this.bmpHeight = dHeight;
            this.checkBMP = isUseBMP;
            this.checkText = isUseText;
            this.red = redInDouble;
            this.green = greenInDouble;
            this.blue = blueInDouble;

            // The casts truncate the float channels, e.g. 200.9 becomes 200.
            Color dColorFore = Color.FromArgb((int)this.red, (int)this.green, (int)this.blue);
            tb_width.Text = String.Format("{0:#.##}", bmpWidth * 100);
            tb_height.Text = String.Format("{0:#.##}", bmpHeight * 100);
            tb_label.Text = text_label;
            tb_labelDisplay.Text = text_label;
            cb_useBMP.Checked = checkBMP;
            cb_useText.Checked = checkText;
            tb_labelDisplay.ForeColor = dColorFore;
            tb_labelDisplay.Font = EditBMPDialog.m_font;

            // Lets the Escape key close the dialog through the Cancel button.
            CancelButton = bt_cancel;
        }
        /// <summary>
        /// Stores the font name, size and style flags in fields, but the preview still uses the
        /// static m_font rather than a font built from them.
        /// </summary>
        public EditBMPDialog(double dWidth, double dHeight, string cText_label, bool isUseBMP, bool isUseText, int cFontSize, string cFontName, int cStyleFlag, float redInDouble, float greenInDouble, float blueInDouble)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.bmpWidth = dWidth;
            this.bmpHeight = dHeight;
            this.text_label = cText_label;
            this.checkBMP = isUseBMP;
            this.checkText = isUseText;
            this.fontSize = cFontSize;
            this.fontName = cFontName;
            this.fontStyleFlag = cStyleFlag;
            this.red = redInDouble;
            this.green = greenInDouble;
            this.blue = blueInDouble;

            Color dColorFore = Color.FromArgb((int)this.red, (int)this.green, (int)this.blue);
            tb_width.Text = String.Format("{0:#.##}", bmpWidth * 100);
            tb_height.Text = String.Format("{0:#.##}", bmpHeight * 100);
            // Setting tb_label also fires its TextChanged handler, which copies the same text into
            // the preview.
            tb_label.Text = text_label;
            tb_labelDisplay.Text = text_label;
            cb_useBMP.Checked = checkBMP;
            cb_useText.Checked = checkText;
            tb_labelDisplay.ForeColor = dColorFore;
            tb_labelDisplay.Font = EditBMPDialog.m_font;

            CancelButton = bt_cancel;
        }

        #region Fields


        /// <summary>
        /// Read-only views of the fields that bt_ok_Click fills; Run reads these after the dialog
        /// closes.
        /// </summary>
        public double BmpWidth
        {
            get { return bmpWidth; }
        }

        public double BmpHeight
        {
            get { return bmpHeight; }
        }

        public string Text_label
        {
            get { return text_label; }
        }

        public string FontName
        {
            get { return fontName; }
            set { fontName = value; }
        }

        #endregion

        /// <summary>
        /// Runs for the OK button, whose DialogResult of OK makes ShowDialog return OK. Percentages
        /// are divided back into fractions, e.g. "75" becomes 0.75, and the label is trimmed.
        /// </summary>
        private void bt_ok_Click(object sender, System.EventArgs e)
        {
            Close();
            // Double.Parse uses the current culture's number format, the same one the validating
            // handler checked.
            bmpWidth = Double.Parse(tb_width.Text) / 100.0;
            bmpHeight = Double.Parse(tb_height.Text) / 100.0;
            text_label = tb_label.Text.Trim();
            checkBMP = cb_useBMP.Checked;
            checkText = cb_useText.Checked;
            red = tb_labelDisplay.ForeColor.R;
            green = tb_labelDisplay.ForeColor.G;
            blue = tb_labelDisplay.ForeColor.B;
            fontName = tb_labelDisplay.Font.FontFamily.Name;
            // The cast truncates, so a 10.5-point font is recorded as 10.
            fontSize = (int)tb_labelDisplay.Font.Size;
            fontStyleFlag = (int)tb_labelDisplay.Font.Style;
        }

        /// <summary>
        /// Shared by the width and height boxes. Setting e.Cancel keeps focus in the box; bt_cancel
        /// has CausesValidation off, so Cancel still works while a box holds bad text.
        /// </summary>
        private void widthAndHeight_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (((TextBox)sender).Text == "")
            {
                MessageBox.Show("You must enter Number.",
                                "Invalid Input",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }

            try
            {
                // Parsed only to test it; the value is read again in bt_ok_Click.
                Double.Parse(((TextBox)sender).Text);

            }
            catch
            {
                MessageBox.Show("You must enter Number.",
                                "Invalid Input",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        private void tb_label_TextChanged(object sender, System.EventArgs e)
        {
            tb_labelDisplay.Text = tb_label.Text;
        }

        /// <summary>
        /// Seeds the colour dialog with the preview's colour, so accepting without a change keeps
        /// it.
        /// </summary>
        private void bt_color_Click(object sender, System.EventArgs e)
        {
            colorDialog.Color = tb_labelDisplay.ForeColor;
            // Any result other than Cancel counts as accepted.
            if (colorDialog.ShowDialog(this) != DialogResult.Cancel)
            {
                tb_labelDisplay.ForeColor = colorDialog.Color;
                // Also stores the colour in the static field that getColor returns.
                ColorFore = colorDialog.Color;
                tb_labelDisplay.Update();
            }
        }

        private void bt_font_Click(object sender, System.EventArgs e)
        {
            fontDialog.Font = tb_labelDisplay.Font;
            if (fontDialog.ShowDialog(this) != DialogResult.Cancel)
            {
                tb_labelDisplay.Font = fontDialog.Font;
                // Storing it in the static field makes the choice visible to getFont and to the
                // next instance's constructor.
                m_font = fontDialog.Font;
            }
        }



        /// <summary>
        /// Close sets no result itself; the button's DialogResult of Cancel makes ShowDialog return
        /// Cancel.
        /// </summary>
        private void bt_cancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Expects a SendCommand root with handle, width, height, label, useBMP, useTXT and command
        /// attributes, and a FontData child with fontHeight, fontName, locale, style, r, g and b.
        /// Returns the updated document as a string, or an empty string if showing the dialog or
        /// writing back throws.
        /// </summary>
        public static string Run(string xmlArgs)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xmlArgs);
            // These reads sit outside any try, so malformed XML or a missing element or attribute
            // here throws to the caller.
            XmlElement root_elm = xmlDoc["SendCommand"];
            string sHandle = root_elm.Attributes["handle"].Value.Trim();
            string sWidth = root_elm.Attributes["width"].Value.Trim();
            string sHeight = root_elm.Attributes["height"].Value.Trim();
            string sLabel = root_elm.Attributes["label"].Value.Trim();
            string sUseBMP = root_elm.Attributes["useBMP"].Value.Trim();
            string sUseTxt = root_elm.Attributes["useTXT"].Value.Trim();

            XmlElement font_elm = root_elm["FontData"];
            string sFontSize = font_elm.Attributes["fontHeight"].Value.Trim();
            string sFontName = font_elm.Attributes["fontName"].Value.Trim();
            string sLocale = font_elm.Attributes["locale"].Value.Trim();
            string sStyle = font_elm.Attributes["style"].Value.Trim();
            string sR = font_elm.Attributes["r"].Value.Trim();
            string sG = font_elm.Attributes["g"].Value.Trim();
            string sB = font_elm.Attributes["b"].Value.Trim();

            // Values kept when parsing stops early.
            double dWidth = 1;
            double dHeight = 1;
            float red = 0;
            float green = 0;
            float blue = 0;
            bool bDoBmp = false;
            bool bDoTxt = false;
            Color colorFore = Color.FromArgb(0,0,0);
            System.Drawing.Font fontVal = null;
            // The handle is parsed only to check it, and its result is discarded. The first failure
            // skips every later step, so width and height keep 1 (100%), the colour stays black,
            // and both check boxes stay unchecked.
            try
            {
                int.Parse(sHandle);
                dWidth = Double.Parse(sWidth);
                dHeight = Double.Parse(sHeight);
                // The font takes the name, the point size and the style flags, as OK writes them
                // back. If any of them throws, fontVal stays null.
                fontVal = new Font(sFontName, float.Parse(sFontSize), (FontStyle)int.Parse(sStyle));
                red = float.Parse(sR);
                green = float.Parse(sG);
                blue = float.Parse(sB);
                colorFore = Color.FromArgb((int)red, (int)green, (int)blue);
                // bool.Parse accepts True or False in any letter case; anything else throws here.
                bDoBmp = bool.Parse(sUseBMP);
                bDoTxt = bool.Parse(sUseTxt);
            }
            catch { }
            
            try
            {
                // A failure from here on, including a missing command attribute, is swallowed and
                // yields an empty string.
                EditBMPDialog editBMPdlg = new EditBMPDialog();
                editBMPdlg.CheckBMP = bDoBmp;
                editBMPdlg.CheckText = bDoTxt;
                // A default of 1 shows as 100 in the width box.
                editBMPdlg.BMPWidth = dWidth;
                editBMPdlg.BMPHeight = dHeight;
                editBMPdlg.M_font = fontVal;
                editBMPdlg.Red = red;
                editBMPdlg.Green = green;
                editBMPdlg.Blue = blue;
                // This is the step that puts the parsed colour into the preview and the static
                // field; the channel setters above do not.
                editBMPdlg.ColorFore = colorFore;
                editBMPdlg.TextLabel = sLabel;

                // Blocks until OK, Cancel, Escape or closing the window.
                if (editBMPdlg.ShowDialog() == DialogResult.OK)
                {
                    // Width and height go back as fractions via ToString in the current culture,
                    // booleans as True or False, style as its integer flags, and the colour
                    // through the ColorFore getter, which reads the preview box.
                    root_elm.Attributes["command"].Value = "ok";
                    root_elm.Attributes["width"].Value = editBMPdlg.BmpWidth.ToString();
                    root_elm.Attributes["height"].Value = editBMPdlg.BmpHeight.ToString();
                    root_elm.Attributes["label"].Value = editBMPdlg.Text_label;
                    root_elm.Attributes["useBMP"].Value = editBMPdlg.CheckBMP.ToString();
                    root_elm.Attributes["useTXT"].Value = editBMPdlg.CheckText.ToString();



                    font_elm.Attributes["fontHeight"].Value = editBMPdlg.M_font.Size.ToString();
                    font_elm.Attributes["fontName"].Value = editBMPdlg.M_font.FontFamily.Name;
                    font_elm.Attributes["style"].Value = ((int)editBMPdlg.M_font.Style).ToString();
                    font_elm.Attributes["r"].Value = editBMPdlg.ColorFore.R.ToString();
                    font_elm.Attributes["g"].Value = editBMPdlg.ColorFore.G.ToString();
                    font_elm.Attributes["b"].Value = editBMPdlg.ColorFore.B.ToString();
                }
                else
                {
                    // On cancel only command changes; every other attribute keeps its incoming
                    // text, untrimmed.
                    root_elm.Attributes["command"].Value = "cancel";
                }
                
                try
                {
                    StringWriter stringWriter = new StringWriter();
                    XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
                    // WriteContentTo writes the document's child nodes, so an XML declaration
                    // present in the input is kept.
                    xmlDoc.WriteContentTo(xmlTextWriter);
                    string sXMLResult = stringWriter.ToString();
                    xmlTextWriter.Close();
                    stringWriter.Close();
                    return sXMLResult;
                }
                catch
                {

                }
                return "";
            }
            catch
            {
            }
            return "";
          
        }


        /// <summary>
        /// This works like Run(string). The font passed in is not used.
        /// </summary>
        public static string Run(System.Drawing.Font fontVal, string xmlArgs)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xmlArgs);
            XmlElement root_elm = xmlDoc["SendCommand"];
            string sHandle = root_elm.Attributes["handle"].Value.Trim();
            string sWidth = root_elm.Attributes["width"].Value.Trim();
            string sHeight = root_elm.Attributes["height"].Value.Trim();
            string sLabel = root_elm.Attributes["label"].Value.Trim();
            string sUseBMP = root_elm.Attributes["useBMP"].Value.Trim();
            string sUseTxt = root_elm.Attributes["useTXT"].Value.Trim();

            XmlElement font_elm = root_elm["FontData"];
            string sFontSize = font_elm.Attributes["fontHeight"].Value.Trim();
            string sFontName = font_elm.Attributes["fontName"].Value.Trim();
            string sLocale = font_elm.Attributes["locale"].Value.Trim();
            string sStyle = font_elm.Attributes["style"].Value.Trim();
            string sR = font_elm.Attributes["r"].Value.Trim();
            string sG = font_elm.Attributes["g"].Value.Trim();
            string sB = font_elm.Attributes["b"].Value.Trim();

            // Values kept when a parse below fails.
            double dWidth = 1;
            double dHeight = 1;
            float fontHeight = 0;
            int style = 0;
            float red = 0;
            float green = 0;
            float blue = 0;
            bool bDoBmp = false;
            bool bDoTxt = false;
            Color colorFore = Color.FromArgb(0,0,0);
            System.Drawing.Font fontDraw = null;
            try
            {
                // Height and style are parsed into locals before the font is built, so a bad
                // number stops the try before the font name is used.
                int.Parse(sHandle);
                dWidth = Double.Parse(sWidth);
                dHeight = Double.Parse(sHeight);
                fontHeight = float.Parse(sFontSize);
                style = int.Parse(sStyle);
                // As in the other Run, this builds the font from the parsed height and style. If
                // the name, size or style is invalid, it throws, and the remaining colour and
                // check-box fields keep their defaults.
                fontDraw = new Font(sFontName, fontHeight, (FontStyle)style);
                red = float.Parse(sR);
                green = float.Parse(sG);
                blue = float.Parse(sB);
                colorFore = Color.FromArgb((int)red, (int)green, (int)blue);
                bDoBmp = bool.Parse(sUseBMP);
                bDoTxt = bool.Parse(sUseTxt);
            }
            catch { }
            
            try
            {
                // From here on any exception, including one from a missing command attribute, ends
                // in an empty string.
                EditBMPDialog editBMPdlg = new EditBMPDialog();
                editBMPdlg.CheckBMP = bDoBmp;
                editBMPdlg.CheckText = bDoTxt;
                editBMPdlg.BMPWidth = dWidth;
                editBMPdlg.BMPHeight = dHeight;
                // Null when the try above stopped before the font was built.
                editBMPdlg.M_font = fontDraw;
                editBMPdlg.Red = red;
                editBMPdlg.Green = green;
                editBMPdlg.Blue = blue;
                editBMPdlg.ColorFore = colorFore;
                editBMPdlg.TextLabel = sLabel;

                // Blocks until the user closes the dialog by any means.
                if (editBMPdlg.ShowDialog() == DialogResult.OK)
                {
                    root_elm.Attributes["command"].Value = "ok";
                    // Written back as in Run(string): fractions for size, integer style flags, and
                    // channels taken from the preview colour.
                    root_elm.Attributes["width"].Value = editBMPdlg.BmpWidth.ToString();
                    root_elm.Attributes["height"].Value = editBMPdlg.BmpHeight.ToString();
                    root_elm.Attributes["label"].Value = editBMPdlg.Text_label;
                    root_elm.Attributes["useBMP"].Value = editBMPdlg.CheckBMP.ToString();
                    root_elm.Attributes["useTXT"].Value = editBMPdlg.CheckText.ToString();



                    font_elm.Attributes["fontHeight"].Value = editBMPdlg.M_font.Size.ToString();
                    font_elm.Attributes["fontName"].Value = editBMPdlg.M_font.FontFamily.Name;
                    font_elm.Attributes["style"].Value = ((int)editBMPdlg.M_font.Style).ToString();
                    font_elm.Attributes["r"].Value = editBMPdlg.ColorFore.R.ToString();
                    font_elm.Attributes["g"].Value = editBMPdlg.ColorFore.G.ToString();
                    font_elm.Attributes["b"].Value = editBMPdlg.ColorFore.B.ToString();
                }
                else
                {
                    // On cancel every attribute except command keeps its incoming text.
                    root_elm.Attributes["command"].Value = "cancel";
                }
                
                try
                {
                    StringWriter stringWriter = new StringWriter();
                    XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
                    // Serializes the whole edited document into the string writer.
                    xmlDoc.WriteContentTo(xmlTextWriter);
                    string sXMLResult = stringWriter.ToString();
                    xmlTextWriter.Close();
                    stringWriter.Close();
                    return sXMLResult;
                }
                catch
                {

                }
                return "";
            }
            catch
            {
            }
            return "";
          
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only when called from Dispose(), not from a finalizer.
            if (disposing)
            {
            	if(components != null)
            	{
                	components.Dispose();
				}
            }
			// Lets the base form release its own window resources.
			base.Dispose(disposing);
        }
	
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.gb_editBMP = new System.Windows.Forms.GroupBox();
            this.cb_useText = new System.Windows.Forms.CheckBox();
            this.cb_useBMP = new System.Windows.Forms.CheckBox();
            this.tb_labelDisplay = new System.Windows.Forms.TextBox();
            this.bt_font = new System.Windows.Forms.Button();
            this.bt_color = new System.Windows.Forms.Button();
            this.tb_label = new System.Windows.Forms.TextBox();
            this.lb_label = new System.Windows.Forms.Label();
            this.lb_screenDescription = new System.Windows.Forms.Label();
            this.tb_height = new System.Windows.Forms.TextBox();
            this.lb_height = new System.Windows.Forms.Label();
            this.tb_width = new System.Windows.Forms.TextBox();
            this.lb_width = new System.Windows.Forms.Label();
            this.bt_ok = new System.Windows.Forms.Button();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.gb_editBMP.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_editBMP
            // 
            this.gb_editBMP.Controls.Add(this.cb_useText);
            this.gb_editBMP.Controls.Add(this.cb_useBMP);
            this.gb_editBMP.Controls.Add(this.tb_labelDisplay);
            this.gb_editBMP.Controls.Add(this.bt_font);
            this.gb_editBMP.Controls.Add(this.bt_color);
            this.gb_editBMP.Controls.Add(this.tb_label);
            this.gb_editBMP.Controls.Add(this.lb_label);
            this.gb_editBMP.Controls.Add(this.lb_screenDescription);
            this.gb_editBMP.Controls.Add(this.tb_height);
            this.gb_editBMP.Controls.Add(this.lb_height);
            this.gb_editBMP.Controls.Add(this.tb_width);
            this.gb_editBMP.Controls.Add(this.lb_width);
            this.gb_editBMP.Location = new System.Drawing.Point(4, 4);
            this.gb_editBMP.Name = "gb_editBMP";
            this.gb_editBMP.Size = new System.Drawing.Size(384, 255);
            this.gb_editBMP.TabIndex = 0;
            this.gb_editBMP.TabStop = false;
            this.gb_editBMP.Text = "Edit BMP";
            // 
            // cb_useText
            // 
            this.cb_useText.AutoSize = true;
            this.cb_useText.Location = new System.Drawing.Point(185, 231);
            this.cb_useText.Name = "cb_useText";
            this.cb_useText.Size = new System.Drawing.Size(69, 17);
            this.cb_useText.TabIndex = 11;
            this.cb_useText.Text = "Use Text";
            this.cb_useText.UseVisualStyleBackColor = true;
            // 
            // cb_useBMP
            // 
            this.cb_useBMP.AutoSize = true;
            this.cb_useBMP.Location = new System.Drawing.Point(108, 231);
            this.cb_useBMP.Name = "cb_useBMP";
            this.cb_useBMP.Size = new System.Drawing.Size(71, 17);
            this.cb_useBMP.TabIndex = 10;
            this.cb_useBMP.Text = "Use BMP";
            this.cb_useBMP.UseVisualStyleBackColor = true;
            // 
            // tb_labelDisplay
            // 
            this.tb_labelDisplay.BackColor = System.Drawing.SystemColors.Window;
            this.tb_labelDisplay.Location = new System.Drawing.Point(9, 140);
            this.tb_labelDisplay.Multiline = true;
            this.tb_labelDisplay.Name = "tb_labelDisplay";
            this.tb_labelDisplay.ReadOnly = true;
            this.tb_labelDisplay.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tb_labelDisplay.Size = new System.Drawing.Size(367, 85);
            this.tb_labelDisplay.TabIndex = 9;
            // 
            // bt_font
            // 
            this.bt_font.Location = new System.Drawing.Point(321, 111);
            this.bt_font.Name = "bt_font";
            this.bt_font.Size = new System.Drawing.Size(57, 23);
            this.bt_font.TabIndex = 8;
            this.bt_font.Text = "Font";
            this.bt_font.UseVisualStyleBackColor = true;
            this.bt_font.Click += new System.EventHandler(this.bt_font_Click);
            // 
            // bt_color
            // 
            this.bt_color.Location = new System.Drawing.Point(249, 111);
            this.bt_color.Name = "bt_color";
            this.bt_color.Size = new System.Drawing.Size(66, 23);
            this.bt_color.TabIndex = 7;
            this.bt_color.Text = "Color";
            this.bt_color.UseVisualStyleBackColor = true;
            this.bt_color.Click += new System.EventHandler(this.bt_color_Click);
            // 
            // tb_label
            // 
            this.tb_label.Location = new System.Drawing.Point(58, 113);
            this.tb_label.Name = "tb_label";
            this.tb_label.Size = new System.Drawing.Size(185, 20);
            this.tb_label.TabIndex = 6;
            this.tb_label.TextChanged += new System.EventHandler(this.tb_label_TextChanged);
            // 
            // lb_label
            // 
            this.lb_label.AutoSize = true;
            this.lb_label.Location = new System.Drawing.Point(8, 116);
            this.lb_label.Name = "lb_label";
            this.lb_label.Size = new System.Drawing.Size(36, 13);
            this.lb_label.TabIndex = 5;
            this.lb_label.Text = "Label:";
            // 
            // lb_screenDescription
            // 
            this.lb_screenDescription.AutoSize = true;
            this.lb_screenDescription.Location = new System.Drawing.Point(12, 86);
            this.lb_screenDescription.Name = "lb_screenDescription";
            this.lb_screenDescription.Size = new System.Drawing.Size(210, 13);
            this.lb_screenDescription.TabIndex = 4;
            this.lb_screenDescription.Text = "*Width/Height is percentage of screen size";
            // 
            // tb_height
            // 
            this.tb_height.Location = new System.Drawing.Point(58, 52);
            this.tb_height.Name = "tb_height";
            this.tb_height.Size = new System.Drawing.Size(100, 20);
            this.tb_height.TabIndex = 3;
            this.tb_height.Validating += new System.ComponentModel.CancelEventHandler(this.widthAndHeight_Validating);
            // 
            // lb_height
            // 
            this.lb_height.AutoSize = true;
            this.lb_height.Location = new System.Drawing.Point(6, 55);
            this.lb_height.Name = "lb_height";
            this.lb_height.Size = new System.Drawing.Size(41, 13);
            this.lb_height.TabIndex = 2;
            this.lb_height.Text = "Height:";
            // 
            // tb_width
            // 
            this.tb_width.Location = new System.Drawing.Point(58, 22);
            this.tb_width.Name = "tb_width";
            this.tb_width.Size = new System.Drawing.Size(100, 20);
            this.tb_width.TabIndex = 1;
            this.tb_width.Validating += new System.ComponentModel.CancelEventHandler(this.widthAndHeight_Validating);
            // 
            // lb_width
            // 
            this.lb_width.AutoSize = true;
            this.lb_width.Location = new System.Drawing.Point(8, 25);
            this.lb_width.Name = "lb_width";
            this.lb_width.Size = new System.Drawing.Size(38, 13);
            this.lb_width.TabIndex = 0;
            this.lb_width.Text = "Width:";
            // 
            // bt_ok
            // 
            this.bt_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bt_ok.Location = new System.Drawing.Point(108, 265);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(75, 23);
            this.bt_ok.TabIndex = 1;
            this.bt_ok.Text = "Ok";
            this.bt_ok.UseVisualStyleBackColor = true;
            this.bt_ok.Click += new System.EventHandler(this.bt_ok_Click);
            // 
            // bt_cancel
            // 
            this.bt_cancel.CausesValidation = false;
            this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_cancel.Location = new System.Drawing.Point(189, 265);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_cancel.TabIndex = 2;
            this.bt_cancel.Text = "Cancel";
            this.bt_cancel.UseVisualStyleBackColor = true;
            this.bt_cancel.Click += new System.EventHandler(this.bt_cancel_Click);
            // 
            // EditBMPDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 294);
            this.Controls.Add(this.bt_cancel);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.gb_editBMP);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximumSize = new System.Drawing.Size(400, 328);
            this.MinimumSize = new System.Drawing.Size(400, 328);
            this.Name = "EditBMPDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Edit BitMap Dialog";
            this.gb_editBMP.ResumeLayout(false);
            this.gb_editBMP.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion
		#endregion
	}
}
