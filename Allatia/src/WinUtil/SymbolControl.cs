using System;
using System.Windows.Forms;
using System.Drawing;

using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.WinUtil
{
    /// <summary>
    /// A control class for the symbols in the study wave window.
    /// </summary>
    public class SymbolControl : UserControl
    {
        /// <summary>
        /// Drop-down for picking a plot symbol: a label shows the current symbol and a button opens
        /// a popup listing the choices.
        /// </summary>
        private SymbolProvider symbolProvider;
        Popup popup;//Popup that lists the available symbols. Handles Popup events
        private M_SymbolType symbol;
        private System.ComponentModel.IContainer components;
        private SymbolLabel symbolLabel1;
        private System.Windows.Forms.Button buttonDropDown;

        /// <summary>
        /// Raised only after the popup closes with a selection.
        /// </summary>
        public event EventHandler ProviderChanged;

        /// <summary>
        /// The symbol of the curve.
        /// </summary>
        public M_SymbolType Symbol
        {
            set
            {
                // The field, the label and the provider are all set, so the popup and the label
                // agree on the current symbol.
                symbol = value;
                symbolLabel1.Symbol = value;
                symbolProvider.Symbol = value;
            }
            get { return symbol; }
        }

        /// <summary>
        /// Constructor to create the control to draw a wave plot
        /// symbol.   User can pick a symbol from the list of available,
        /// or choose none.
        /// </summary>
        public SymbolControl()
        {
            // InitializeComponent runs before symbolProvider is created, so the Symbol and Color
            // setters, which use it, must not be called from there.
            InitializeComponent();

            //symbolLabel1 will contain symbol chosen from symbolProvider Popup
            popup = new Popup(symbolProvider = new SymbolProvider());
            popup.Closed +=
                new System.Windows.Forms.ToolStripDropDownClosedEventHandler(popup_Closed);
        }

        /// <summary>
        /// When Popup is closed, embed symbol into symbolLabel1
        /// </summary>
        /// <param name="sender">Can be anything.  Not used here.</param>
        /// <param name="e">Close event args.  Not used here.</param>
        private void popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            //Current symbol from symbolProvider Popup
            //any change in selection, symbol will be not null
            if (symbolProvider.getSelected() != null)
            {
                symbolLabel1.Symbol = symbolProvider.getSelected().Symbol;
                // Setting Symbol also pushes the pick back into the provider. Closing with nothing
                // selected raises no event.
                this.Symbol = symbolLabel1.Symbol;
                this.Refresh();
                if (ProviderChanged != null)
                {
                    ProviderChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Display symbols in symbolProvider Popup when "dropDown" arrow is pressed.
        /// </summary>
        /// <param name="sender">Can be anything.  Not used here.</param>
        /// <param name="e">buttonDropDown_Click() arg.
        /// Not used here.</param>
        private void buttonDropDown_Click(object sender, EventArgs e)
        {
            // The popup is two pixels wider than the symbol label.
            popup.Width = symbolLabel1.Width + 2;
            popup.Show(this);
        }

        #region Properties

        /// <summary>
        /// The foreground color of the curve.
        /// </summary>
        public Color Color
        {
            get
            {
                // Read from the provider, not the label, so the setter has to update both.
                return symbolProvider.ForeColor;
            }
            set
            {
                symbolLabel1.ForeColor = value;
                symbolProvider.setForeColor(value);
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonDropDown = new System.Windows.Forms.Button();
            this.symbolLabel1 = new ALLATIA.WinUtil.SymbolLabel();
            this.SuspendLayout();
            // 
            // buttonDropDown
            // 
            this.buttonDropDown.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDropDown.Font = new System.Drawing.Font("Marlett", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonDropDown.Location = new System.Drawing.Point(27, 0);
            this.buttonDropDown.Name = "buttonDropDown";
            this.buttonDropDown.Size = new System.Drawing.Size(20, 22);
            this.buttonDropDown.TabIndex = 1;
            this.buttonDropDown.Text = "u";
            this.buttonDropDown.UseVisualStyleBackColor = true;
            this.buttonDropDown.Click += new System.EventHandler(this.buttonDropDown_Click);
            // 
            // symbolLabel1
            // 
            this.symbolLabel1.BackColor = System.Drawing.Color.White;
            this.symbolLabel1.ForeColor = System.Drawing.Color.Black;
            this.symbolLabel1.Location = new System.Drawing.Point(-1, 0);
            this.symbolLabel1.MinimumSize = new System.Drawing.Size(27, 23);
            this.symbolLabel1.Name = "symbolLabel1";
            this.symbolLabel1.Size = new System.Drawing.Size(27, 23);
            this.symbolLabel1.Symbol = ALLATIA.Core.ALLATIAColor.M_SymbolType.NO_SYMBOL;
            this.symbolLabel1.TabIndex = 0;
            // 
            // SymbolControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.buttonDropDown);
            this.Controls.Add(this.symbolLabel1);
            this.Name = "SymbolControl";
            this.Size = new System.Drawing.Size(47, 22);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
