/*
 * Shows a modal cell layout dialog driven by an XML request string and writes the user's choices
 * back into that same XML. Run parses a SendCommand element that carries a window handle and a
 * PCSSystemLayout child, builds the dialog and fills its lists and settings through the public
 * properties. It then shows the dialog with the window named by that handle as its owner. The
 * command attribute is set to "cancel" first and becomes "ok" only when the dialog closes with OK,
 * in which case the radius, grid flag, template, system and start flag are written back. The OK
 * and Start Layout buttons both close with OK, and only once the radius text parses as a number.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows;

using System.Xml;
using System.IO;
using System.Collections.Generic;
using ALLATIA.WinUtil;


namespace BraleVio
{
	public class LayoutDesignDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button_cancel;
		private System.Windows.Forms.Button button_Ok;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label_unit;
		private System.Windows.Forms.TextBox textBox_radius;
		private System.Windows.Forms.Label label1;

		private System.ComponentModel.IContainer components;
		private List<string> templateList_;
		private List<string> systemList_;
		/// <summary>
		/// Set to true only by the Start Layout button; the OK button leaves whatever value the
		/// caller assigned through Start_design.
		/// </summary>
		private bool start_design;
		private System.Windows.Forms.CheckBox checkBox_ShowHexagonGrid;
		private System.Windows.Forms.Button button_startLayout;
		private System.Windows.Forms.ComboBox comboBox_System;
		private System.Windows.Forms.ComboBox comboBox_template;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Read by the SystemList setter, so it must be assigned before SystemList for the system
		/// choice to be locked.
		/// </summary>
		private bool is_3g;
		private bool show_hexagon_grid;
		private string nominal_cell_radius_;
        private int measureIndex_;


		public bool Start_design
		{
			get 
			{
				return start_design;
			}
			set 
			{
				 start_design =value; 
			}
		}

		public int SelectedTemplate
		{
			get 
			{
				return comboBox_template.SelectedIndex;
			}
		
			set 
			{
				comboBox_template.SelectedIndex = value;
			}
		
		}
		
		public int SelectedSystem
		{
			get 
			{
				return comboBox_System.SelectedIndex;
			}
			
			set 
			{
				comboBox_System.SelectedIndex = value;
			}
		}

		public int MeasureIndex
		{
			get 
			{
				return measureIndex_;
			}

			set 
			{
			  measureIndex_ = value;

			  // Only 1 shows km; any other index, including 0 or a negative one, shows mi.
			  if(measureIndex_ == 1)
			  {
				 label_unit.Text = "km";
			  }
			  else
			  {
				  label_unit.Text = "mi";
			  }

			}
		}


		public string Nomianl_cell_radius
		{
			get 
			{
                // Parses the text box with the current culture and reformats it with "#.00", so
                // "2.5" returns "2.50" and "0.5" returns ".50", because # drops the leading zero.
                // Text that is not a number throws, which is why the buttons call isValid before
                // closing.
                double radius = double.Parse(textBox_radius.Text.Trim());
				nominal_cell_radius_ = radius.ToString("#.00");
                return nominal_cell_radius_;
			}
		
			set 
			{
                // The setter also throws on text that is not a number; the box shows the
                // two-decimal form, not the string passed in.
                double radius = double.Parse(value);
				nominal_cell_radius_ = radius.ToString("#.00");
                textBox_radius.Text = nominal_cell_radius_;
			}

		}

		public bool Show_hexagon_grid
		{
			get 
			{
				// Reads the check box on each get, so the result is what the user ticked, not only
				// what was last set.
				show_hexagon_grid = checkBox_ShowHexagonGrid.Checked;
				return show_hexagon_grid;
			}
		
			set 
			{
				show_hexagon_grid = value;
				checkBox_ShowHexagonGrid.Checked = show_hexagon_grid;
			}
		}

		public bool Is_3g
		{
			get 
			{
				return is_3g;
			}
			set 
			{
				is_3g = value;
			}
		}
		
		public List<string> TemplateList
		{
			get 
			{
				return templateList_;
			}

			set 
			{
				// Items are appended without clearing the combo, so assigning a list twice shows
				// each entry twice; the list order gives the index that SelectedTemplate returns.
				templateList_ = value;
				for(int i=0;i<templateList_.Count;i++)
				{
					comboBox_template.Items.Add(templateList_[i]);
				}
			}

		}

		public List<string> SystemList
		{
			get 
			{
				return systemList_;
			}
		
			set 
			{
				systemList_ = value;
				for(int i=0;i<systemList_.Count ;i++)
				{
					comboBox_System.Items.Add(systemList_[i]);
				}

				// In 3G mode the first system is selected and the combo is disabled; this needs at
				// least one entry, since selecting index 0 in an empty combo throws.
				if (is_3g)
				{
					comboBox_System.SelectedIndex = 0;
					comboBox_System.Enabled = false;
				}
			}
		}

		
		public LayoutDesignDialog()
		{
			InitializeComponent();
		}



		private void button_Ok_Click(object sender, System.EventArgs e)
		{
			if(isValid())
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}

		private void button_cancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

		private void button_startLayout_Click(object sender, System.EventArgs e)
		{
			if(isValid())
			{
				// Unlike OK, this records that layout should begin, which Run writes back as
				// start_design.
				start_design = true;
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}

		private bool isValid()
		{
			try
			{
                // Only parsability is checked; zero, negative or very large radii pass.
                double radius = double.Parse(textBox_radius.Text.Trim());
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show(this,"Please specify valid value","Validation error");
				return false;
			}
			return true;
		}

		private void textBox_radius_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void comboBox_System_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void comboBox_template_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}




		/// <summary>
		/// Returns the updated XML, or an empty string when anything throws, such as a missing
		/// element or attribute, a non-numeric value or an index the combos cannot select.
		/// </summary>
		public static string Run(string message)
		{								
			try
			{
				XmlDocument doc = new XmlDocument();
				// A null resolver stops the loader from fetching external DTDs or entities.
				doc.XmlResolver = null;
				doc.LoadXml(message);
				System.Xml.XmlNode command = doc["SendCommand"];
				// The owner handle is read as a decimal integer.
				int hwndHex = int.Parse(command.Attributes["handle"].Value);
				// Defaulting to cancel means the returned XML reports cancel whenever the dialog
				// closes any way but OK.
				command.Attributes["command"].Value = "cancel";
				System.Xml.XmlNode helper = command["PCSSystemLayout"];

				/* get the message to init layout*/	
				string str_start_design = helper.Attributes["start_design"].Value.ToUpper();
				bool start_design = false;
				// The match ignores case, so "true" and "True" both give true, and any other text
				// gives false.
				if(str_start_design == "TRUE")
				{
					start_design = true;
				}

				string str_is_3g = helper.Attributes["is_3g"].Value.ToUpper();
				bool is_3g = false;
				if(str_is_3g == "TRUE")
				{
					is_3g = true;
				}

				int system_layout = int.Parse(helper.Attributes["sys_layout"].Value);
				int measureIndex = int.Parse(helper.Attributes["measureIndex"].Value);


				System.Xml.XmlNode design_node = helper["LayoutDesign"];

				double nominal_cell_radius = double.Parse(design_node.Attributes["nominal_cell_radius"].Value.Trim());

				string show_grid = design_node.Attributes["show_hexagon_grid"].Value.ToUpper();
				bool show_hexagon_grid = false;
				if(show_grid == "TRUE")
				{
					show_hexagon_grid = true;
				}


				int template_index = 0;
                template_index = int.Parse(design_node.Attributes["tx_template_index"].Value);

				int selected_system = 0;
				selected_system = int.Parse(design_node.Attributes["system"].Value);

				//get the lists
				System.Xml.XmlNode templates=helper["Templates"];
				List<string> templateList = new List<string>();
				// Each child needs a label attribute; the child order becomes the combo index
				// order.
				for(int i=0;i< templates.ChildNodes.Count; i++)
				{
					templateList.Add(templates.ChildNodes[i].Attributes["label"].Value);	
				}

				System.Xml.XmlNode systems=helper["SystemNames"];
				List<string> systemList = new List<string>();
				for(int i=0;i< systems.ChildNodes.Count; i++)
				{
					systemList.Add(systems.ChildNodes[i].Attributes["label"].Value);	
				}

				LayoutDesignDialog dlg = new LayoutDesignDialog();

				// Is_3g must be set before SystemList, whose setter reads it, and both lists must
				// be filled before the indices below are applied.
				dlg.Is_3g = is_3g;
				dlg.TemplateList = templateList;
				dlg.SystemList = systemList;

				dlg.Start_design = start_design;
				dlg.Show_hexagon_grid = show_hexagon_grid;
				dlg.Nomianl_cell_radius = nominal_cell_radius.ToString("#.00");
                // In 3G mode the system index from the XML is ignored and the first system is
                // used.
                if (is_3g)
                {
                    dlg.SelectedSystem = 0;
                }
                else
                {
                    dlg.SelectedSystem = selected_system;
                }
				dlg.SelectedTemplate = template_index;
				dlg.MeasureIndex = measureIndex;
                 

				if(dlg.ShowDialog(new ALLATIA.WinUtil.HWNDWrap(new IntPtr(hwndHex))) == DialogResult.OK)
				{
					command.Attributes["command"].Value = "ok";
					helper.Attributes["start_design"].Value=dlg.Start_design.ToString().ToLower();

					design_node.Attributes["show_hexagon_grid"].Value=dlg.Show_hexagon_grid.ToString().ToLower();
					design_node.Attributes["nominal_cell_radius"].Value=dlg.Nomianl_cell_radius.Trim();
					design_node.Attributes["tx_template_index"].Value = dlg.SelectedTemplate.ToString();
					design_node.Attributes["system"].Value = dlg.SelectedSystem.ToString();
					// sys_layout receives the same system index as the system attribute.
					helper.Attributes["sys_layout"].Value = dlg.SelectedSystem.ToString();
				}
			
				StringWriter sw = new StringWriter();
				XmlTextWriter xmlTW = new XmlTextWriter(sw);
				doc.WriteTo(xmlTW);
				xmlTW.Close();
				return sw.ToString();
				
			}
			catch
			{}
			return "";
		}



		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Builds the layout: the radius box with its unit label, the system and template drop-down
		/// lists, the grid check box and the three buttons, with each click wired to its handler
		/// above.
		/// </summary>
		private void InitializeComponent()
		{
            this.button_cancel = new System.Windows.Forms.Button();
            this.button_Ok = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBox_template = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox_System = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label_unit = new System.Windows.Forms.Label();
            this.textBox_radius = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBox_ShowHexagonGrid = new System.Windows.Forms.CheckBox();
            this.button_startLayout = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_cancel
            // 
            this.button_cancel.Location = new System.Drawing.Point(246, 189);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 1;
            this.button_cancel.Text = "Cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // button_Ok
            // 
            this.button_Ok.Location = new System.Drawing.Point(165, 189);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(75, 23);
            this.button_Ok.TabIndex = 0;
            this.button_Ok.Text = "OK";
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new System.EventHandler(this.button_Ok_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBox_template);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.comboBox_System);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label_unit);
            this.groupBox1.Controls.Add(this.textBox_radius);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(315, 104);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // comboBox_template
            // 
            this.comboBox_template.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_template.FormattingEnabled = true;
            this.comboBox_template.Location = new System.Drawing.Point(134, 71);
            this.comboBox_template.Name = "comboBox_template";
            this.comboBox_template.Size = new System.Drawing.Size(163, 21);
            this.comboBox_template.TabIndex = 6;
            this.comboBox_template.SelectedIndexChanged += new System.EventHandler(this.comboBox_template_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(74, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Template:";
            // 
            // comboBox_System
            // 
            this.comboBox_System.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_System.FormattingEnabled = true;
            this.comboBox_System.Location = new System.Drawing.Point(134, 44);
            this.comboBox_System.Name = "comboBox_System";
            this.comboBox_System.Size = new System.Drawing.Size(163, 21);
            this.comboBox_System.TabIndex = 4;
            this.comboBox_System.SelectedIndexChanged += new System.EventHandler(this.comboBox_System_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(122, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "System to use for layout:";
            // 
            // label_unit
            // 
            this.label_unit.AutoSize = true;
            this.label_unit.Location = new System.Drawing.Point(274, 20);
            this.label_unit.Name = "label_unit";
            this.label_unit.Size = new System.Drawing.Size(21, 13);
            this.label_unit.TabIndex = 2;
            this.label_unit.Text = "km";
            // 
            // textBox_radius
            // 
            this.textBox_radius.Location = new System.Drawing.Point(134, 17);
            this.textBox_radius.Name = "textBox_radius";
            this.textBox_radius.Size = new System.Drawing.Size(134, 20);
            this.textBox_radius.TabIndex = 1;
            this.textBox_radius.TextChanged += new System.EventHandler(this.textBox_radius_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Nominal cell radius:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBox_ShowHexagonGrid);
            this.groupBox2.Controls.Add(this.button_startLayout);
            this.groupBox2.Location = new System.Drawing.Point(12, 122);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(315, 52);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // checkBox_ShowHexagonGrid
            // 
            this.checkBox_ShowHexagonGrid.AutoSize = true;
            this.checkBox_ShowHexagonGrid.Location = new System.Drawing.Point(192, 23);
            this.checkBox_ShowHexagonGrid.Name = "checkBox_ShowHexagonGrid";
            this.checkBox_ShowHexagonGrid.Size = new System.Drawing.Size(117, 17);
            this.checkBox_ShowHexagonGrid.TabIndex = 1;
            this.checkBox_ShowHexagonGrid.Text = "Show hexagon grid";
            this.checkBox_ShowHexagonGrid.UseVisualStyleBackColor = true;
            // 
            // button_startLayout
            // 
            this.button_startLayout.Location = new System.Drawing.Point(6, 19);
            this.button_startLayout.Name = "button_startLayout";
            this.button_startLayout.Size = new System.Drawing.Size(105, 23);
            this.button_startLayout.TabIndex = 0;
            this.button_startLayout.Text = "Start Layout";
            this.button_startLayout.UseVisualStyleBackColor = true;
            this.button_startLayout.Click += new System.EventHandler(this.button_startLayout_Click);
            // 
            // LayoutDesignDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(333, 224);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "LayoutDesignDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Cell Site Layout";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

		}

	}

}
