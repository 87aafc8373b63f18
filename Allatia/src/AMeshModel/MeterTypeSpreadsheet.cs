/*
 * Shows a dialog for editing meter types in a grid bound to a list the caller supplies, edited in
 * place. The constructor stores the default meter type, the bridge and base type IDs and the type
 * IDs in use, then builds the columns and binds the grid. When the grid loads, it hooks callbacks
 * for cell edits, row adds and deletes, a delete veto, and defaults for new rows. Creation
 * percentages are totalled into a label after each change and can be rescaled to sum to 100. OK
 * asks whether to save if any row changed or was deleted, and sets DialogResult from the answer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;

using ALLATIA.Core;
using SyleRa.Grid_Stuff;
using ALLATIA.Util.Help;

using AMeshModel.Meters;

namespace AMeshModel
{
	public class MeterTypeSpreadsheet : Form
	{
		private ALLATIA.WinUtil.WaitDlg waitDlg = null;
		private SortableBindList<GridMeterType> m_DataSource;
		/// <summary>
		/// Values copied into every new row; the Defaults button can replace it.
		/// </summary>
		private MeterType defaultMeterType;
		/// <summary>
		/// Set only when the Defaults dialog returns OK, and never cleared.
		/// </summary>
		private bool meterDefaultTypesModified;
		private int bridgeType;
		private int baseType;
		/// <summary>
		/// Type IDs in use by meters; a row with one of these IDs cannot be deleted.
		/// </summary>
		List<int> meterTypes;

		private IContainer components = null;
		private Button m_BtnOK;
		private Button m_BtnCancel;
		private Button m_BtnHelp;
		private ALLATIA_Grid_Mesh m_DetailsGrid;
		private OpenFileDialog openFileDialog;
		private Button defaultsButton;
		private Label m_labelCreatePercent;
		private Button normalizeCreatePercentButton;
		private Label creationPercentageLabel;

		private ALLATIA_Grid DetailsGrid
		{
			get { return m_DetailsGrid; }
		}

		public SortableBindList<GridMeterType> DataSource
		{
			get { return m_DataSource; }
		}

		public MeterType DefaultMeterType
		{
			get
			{ 
				return this.defaultMeterType;
			}
			set
			{
				this.defaultMeterType = value;
			}
		}

		public bool MeterDefaultTypesModified
		{
			get { return this.meterDefaultTypesModified; }
		}
		public MeterTypeSpreadsheet(SortableBindList<GridMeterType> dataSource, MeterType defaultMeterType,
			List<int> meterTypes, int bridgeType, int baseType)
		{
            this.DefaultMeterType = defaultMeterType;
			this.bridgeType = bridgeType;
			this.baseType = baseType;
			this.meterTypes = meterTypes;

			this.m_DataSource = dataSource;

			// Must run before any use of DetailsGrid, because it creates m_DetailsGrid; columns
			// are then added before the list is bound.
			this.InitializeComponent();
			
			List<DataGridViewColumn> columns = GridMeterType.GetColumns();

            this.DetailsGrid.GridType = "MeterTypeData82"; // Used to save grid settings (column widths) for the Meter Types spreadsheet.

			foreach (DataGridViewColumn column in columns)
			{
				this.DetailsGrid.AddColumn(column);
			}

			this.DetailsGrid.DataSource = dataSource;
            this.DetailsGrid.KeyColumn = "ID";
		}

		/// <summary>
		/// Runs on the grid's Load event, so callbacks are hooked only once the grid exists. Any
		/// exception shows the stack trace and closes the form.
		/// </summary>
		private void m_SiteGrid_Load(object sender, EventArgs e)
		{
			try
			{
				this.DetailsGrid.CellValueChangedCallback2 = new ALLATIA_Grid.CellValueChangedDelgate2(this.GridCellValueChanged);
				this.DetailsGrid.AddNewRowCallback = new ALLATIA_Grid.AddNewRowDelgate(this.GridAddNewRow);
				this.DetailsGrid.DeleteRowCallback = new ALLATIA_Grid.DeleteRowDelgate(this.GridDeleteRow);
                this.DetailsGrid.ShouldDeleteRow = new ALLATIA_Grid.ShouldDeleteRowDelegate(this.shouldDeleteItem);
				
                // New rows added through the list get their ID and default values from this
                // method.
                this.DataSource.GetDefaultValuesForNewObject = this.GetDefaultValuesForNewObject;
                this.DetailsGrid.SetContextMenus();
                this.DetailsGrid.SetColumnSettings();

                UpdateCreationPercentage();            
			}
			catch (Exception ee)
			{
				MessageBox.Show(ee.StackTrace, "Unexpected Behavior.  Unable to open the dialog." + ee.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
			}
		}

		/// <summary>
		/// New rows count as changes, because GetDefaultValuesForNewObject marks them Updated
		/// rather than Unchanged.
		/// </summary>
		public bool GridWasModified()
		{
			if (DataSource.DeletedItems.Count > 0)
			{
				return true;
			}

			foreach (GridMeterType mt in DataSource)
			{
				if (mt.ObjectState != ALLATIABaseObject.ObjectStateType.Unchanged)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Yes gives OK; No, or no changes at all, gives Cancel. Exceptions are swallowed, leaving
		/// DialogResult as it was.
		/// </summary>
		private void m_BtnOK_Click(object sender, EventArgs e)
		{
			try
			{
				if (GridWasModified())
				{
					DialogResult result = MessageBox.Show("File has changed since last save.  Do you want to save changes?", "Save File changes?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result == DialogResult.Yes)
					{
						this.DialogResult = DialogResult.OK;
					}
					else
					{
						this.DialogResult = DialogResult.Cancel;
					}
				}
				else
				{
					this.DialogResult = DialogResult.Cancel;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Marking the row Updated makes GridWasModified report it even if the user edits nothing.
		/// </summary>
		private void GetDefaultValuesForNewObject(ALLATIABaseObject obj)
		{
			
            GridMeterType mt = obj as GridMeterType;

			if (mt != null)
			{
				mt.TypeID = GetNextAvailableID();

				mt.RxThreshold = defaultMeterType.rx_threshold;
				mt.AntennaGain = defaultMeterType.antenna_gain;
				mt.AntennaLocationLoss = defaultMeterType.antenna_location_loss;
				mt.TxPower = defaultMeterType.tx_power;
				mt.AntennaHeight = defaultMeterType.antenna_height;
				mt.Frequency = defaultMeterType.Frequency;
                mt.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
			}
		}

		/// <summary>
		/// Returns the highest TypeID plus one, so gaps are not reused. For example, IDs 0, 3 and 5
		/// give 6, and an empty list gives -1 + 1 = 0.
		/// </summary>
		private int GetNextAvailableID()
		{
			int nextID = -1;

			SortableBindList<GridMeterType> sble = this.DetailsGrid.DataSource as SortableBindList<GridMeterType>;
			if (sble != null)
			{
				foreach (GridMeterType mt in sble)
				{
					if (mt.TypeID > nextID)
					{
						nextID = mt.TypeID;
					}
				}
			}

			nextID += 1;

			return nextID;
		}

		/// <summary>
		/// The button's DialogResult is Cancel, so the dialog closes; the form is then disposed.
		/// </summary>
		private void m_BtnCancel_Click(object sender, EventArgs e)
		{
			Dispose();
			GC.Collect();
		}

		private void m_BtnHelp_Click(object sender, EventArgs e)
		{
			CSharpHelpEngine.openHelpContents("metertypesgriddlg");
		}

		private void GridCellValueChanged(DataGridViewCellEventArgs e)
		{
			// A negative row index means a header cell, so nothing changes.
			if (e.RowIndex < 0)
				return;

			try
			{
				if (this.DetailsGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].OwningColumn.DataPropertyName == "CreationPercentage")
				{
					this.UpdateCreationPercentage();
				}
			}
			catch (Exception)
			{
			}
		}

		private void GridAddNewRow(string value)
		{
			this.UpdateCreationPercentage();
		}

		private void GridDeleteRow(string value)
		{
			this.UpdateCreationPercentage();
		}

		/// <summary>
		/// Sums every row's percentage and shows it with one decimal; for example, 33.3 + 33.3 +
		/// 33.4 shows "100.0".
		/// </summary>
		private void UpdateCreationPercentage()
		{
			double total = 0.0;

			foreach (GridMeterType mt in DataSource)
			{
				total += mt.CreationPercentage;
			}

			this.creationPercentageLabel.Text = total.ToString("0.0");
		}

		/// <summary>
		/// Scales each percentage by 100 / total, so 20 and 30 become 40 and 60. allEqual stays
		/// true only when every percentage is zero; each row then gets 100 / count, so three rows
		/// get about 33.33 each. If the total is zero but the values are not all zero, such as 10
		/// and -10, the factor stays 1 and the values are unchanged.
		/// </summary>
		private void NormalizeCreationPercent()
		{
			double currentTotalPercent = 0;

			bool allEqual = true;
			int numMeterTypes = this.DataSource.Count;

			foreach (GridMeterType mt in DataSource)
			{
				currentTotalPercent += mt.CreationPercentage;
				if (mt.CreationPercentage != 0)
				{
					allEqual = false;
				}
			}

			double factor = 1;
			if (currentTotalPercent != 0)
				factor = 100 / currentTotalPercent;

			foreach (GridMeterType mt in DataSource)
			{
				double newPercent = mt.CreationPercentage * factor;
				if (allEqual)
				{
					newPercent = 100.0 / numMeterTypes;
				}
				mt.CreationPercentage = newPercent;
			}

			this.UpdateCreationPercentage();
			this.DetailsGrid.Refresh();
		}

		private void normalizeCreatePercentButton_Click(object sender, EventArgs e)
		{
			NormalizeCreationPercent();
		}

        /// <summary>
        /// Rows added after a new default is chosen take the new values; existing rows are not
        /// touched.
        /// </summary>
        private void defaultsButton_Click(object sender, EventArgs e)
        {
            MeterTypeDefaultDlg dlg = new MeterTypeDefaultDlg(this.defaultMeterType);

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                this.DefaultMeterType = dlg.MeterTypeDefault;
				this.meterDefaultTypesModified = true;
            }
        }

		/// <summary>
		/// Vetoes deleting a row whose TypeID is the bridge type, the base type or in use by
		/// meters. The checks run in that order, so the message names the first match. Items that
		/// are not GridMeterType are always allowed.
		/// </summary>
		bool shouldDeleteItem(object item, out string message)
		{
			bool shouldDelete = true;
            message = "";
            GridMeterType mt = item as GridMeterType;

            if (mt != null)
            {
                int typeID = (int)mt.TypeID;
                if (typeID == this.bridgeType)
                {
                    shouldDelete = false;
                    message = "Type ID " + typeID.ToString() + " is in use as the bridge repeater type.";
				}
				else if (typeID == this.baseType)
				{
					shouldDelete = false;
					message = "Type ID " + typeID.ToString() + " is in use as the base repeater type.";
				}
				else if (this.meterTypes.Contains(typeID))
				{
					shouldDelete = false;
					message = "Type ID " + typeID.ToString() + " is in use by some meters.";
				}
            }
            
			return shouldDelete;
		}

		private void MeterTypeSpreadsheet_Load(object sender, EventArgs e)
		{

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Besides layout, wires the grid's Load event to m_SiteGrid_Load. It also gives the Cancel
		/// button DialogResult.Cancel and turns off its validation.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_BtnOK = new Button();
			this.m_BtnCancel = new Button();
			this.m_BtnHelp = new Button();
			this.m_DetailsGrid = new ALLATIA_Grid_Mesh();
			this.openFileDialog = new OpenFileDialog();
			this.defaultsButton = new Button();
			this.m_labelCreatePercent = new Label();
			this.normalizeCreatePercentButton = new Button();
			this.creationPercentageLabel = new Label();
			this.SuspendLayout();
			// 
			// m_BtnOK
			// 
			this.m_BtnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.m_BtnOK.Location = new Point(804, 334);
			this.m_BtnOK.Name = "m_BtnOK";
			this.m_BtnOK.Size = new Size(75, 23);
			this.m_BtnOK.TabIndex = 1;
			this.m_BtnOK.Text = "&OK";
			this.m_BtnOK.UseVisualStyleBackColor = true;
			this.m_BtnOK.Click += new EventHandler(this.m_BtnOK_Click);
			// 
			// m_BtnCancel
			// 
			this.m_BtnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.m_BtnCancel.CausesValidation = false;
			this.m_BtnCancel.DialogResult = DialogResult.Cancel;
			this.m_BtnCancel.Location = new Point(885, 334);
			this.m_BtnCancel.Name = "m_BtnCancel";
			this.m_BtnCancel.Size = new Size(75, 23);
			this.m_BtnCancel.TabIndex = 2;
			this.m_BtnCancel.Text = "&Cancel";
			this.m_BtnCancel.UseVisualStyleBackColor = true;
			this.m_BtnCancel.Click += new EventHandler(this.m_BtnCancel_Click);
			// 
			// m_BtnHelp
			// 
			this.m_BtnHelp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.m_BtnHelp.Location = new Point(966, 334);
			this.m_BtnHelp.Name = "m_BtnHelp";
			this.m_BtnHelp.Size = new Size(75, 23);
			this.m_BtnHelp.TabIndex = 12;
			this.m_BtnHelp.Text = "Help";
			this.m_BtnHelp.UseVisualStyleBackColor = true;
			this.m_BtnHelp.Click += new EventHandler(this.m_BtnHelp_Click);
			// 
			// m_DetailsGrid
			// 
			this.m_DetailsGrid.AllowToolBarNavigation = true;
			this.m_DetailsGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.m_DetailsGrid.CSV_Dir = null;
			this.m_DetailsGrid.CSV_DisplayFileDialog = true;
			this.m_DetailsGrid.CSV_File = null;
			this.m_DetailsGrid.CSV_NoHeaderUseTmpFile = false;
			this.m_DetailsGrid.DataSource = null;
			this.m_DetailsGrid.DisplayContextColShowHide = true;
			this.m_DetailsGrid.GridModified = false;
			this.m_DetailsGrid.KeyColumn = "";
			this.m_DetailsGrid.Location = new Point(12, 12);
			this.m_DetailsGrid.Name = "m_DetailsGrid";
			this.m_DetailsGrid.Size = new Size(1029, 316);
			this.m_DetailsGrid.TabIndex = 0;
			this.m_DetailsGrid.Load += new EventHandler(this.m_SiteGrid_Load);
			// 
			// defaultsButton
			// 
			this.defaultsButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.defaultsButton.Location = new Point(12, 334);
			this.defaultsButton.Name = "defaultsButton";
			this.defaultsButton.Size = new Size(75, 23);
			this.defaultsButton.TabIndex = 20;
			this.defaultsButton.Text = "Defaults";
			this.defaultsButton.UseVisualStyleBackColor = true;
			this.defaultsButton.Click += new EventHandler(this.defaultsButton_Click);
			// 
			// m_labelCreatePercent
			// 
			this.m_labelCreatePercent.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.m_labelCreatePercent.Location = new Point(111, 339);
			this.m_labelCreatePercent.Name = "m_labelCreatePercent";
			this.m_labelCreatePercent.Size = new Size(108, 13);
			this.m_labelCreatePercent.TabIndex = 19;
			this.m_labelCreatePercent.Text = "Creation Percentage:";
			// 
			// normalizeCreatePercentButton
			// 
			this.normalizeCreatePercentButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.normalizeCreatePercentButton.Location = new Point(263, 334);
			this.normalizeCreatePercentButton.Name = "normalizeCreatePercentButton";
			this.normalizeCreatePercentButton.Size = new Size(63, 23);
			this.normalizeCreatePercentButton.TabIndex = 18;
			this.normalizeCreatePercentButton.Text = "Normalize";
			this.normalizeCreatePercentButton.UseVisualStyleBackColor = true;
			this.normalizeCreatePercentButton.Click += new EventHandler(this.normalizeCreatePercentButton_Click);
			// 
			// creationPercentageLabel
			// 
			this.creationPercentageLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.creationPercentageLabel.AutoSize = true;
			this.creationPercentageLabel.Location = new Point(225, 339);
			this.creationPercentageLabel.Name = "creationPercentageLabel";
			this.creationPercentageLabel.Size = new Size(0, 13);
			this.creationPercentageLabel.TabIndex = 21;
			// 
			// MeterTypeSpreadsheet
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(1053, 369);
			this.Controls.Add(this.creationPercentageLabel);
			this.Controls.Add(this.defaultsButton);
			this.Controls.Add(this.m_labelCreatePercent);
			this.Controls.Add(this.normalizeCreatePercentButton);
			this.Controls.Add(this.m_BtnHelp);
			this.Controls.Add(this.m_BtnCancel);
			this.Controls.Add(this.m_BtnOK);
			this.Controls.Add(this.m_DetailsGrid);
			this.Name = "MeterTypeSpreadsheet";
			this.ShowIcon = false;
			this.Text = "Meters Types";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
