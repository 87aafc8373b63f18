using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using ALLATIA.Util.Help;
using ALLATIA.Util;

namespace BraleVio
{
	public class LinkStudyPrefs : System.Windows.Forms.Form
	{
		public float FresnelZoneRadiusNo1 { get { return (float) m_FresnelZoneRadius1.Value; } set { m_FresnelZoneRadius1.Value = (decimal) value; } }
		public float FresnelZoneRadiusNo2 { get { return (float) m_FresnelZoneRadius2.Value; } set { m_FresnelZoneRadius2.Value = (decimal) value; } }
		public float FresnelZoneRadiusNo3 { get { return (float) m_FresnelZoneRadius3.Value; } set { m_FresnelZoneRadius3.Value = (decimal) value; } }

		public float KFactor2 { get { return (float) m_KFactor2.Value; } set { m_KFactor2.Value = (decimal) value; } }
		public float KFactor3 { get { return (float) m_KFactor3.Value; } set { m_KFactor3.Value = (decimal) value; } }

		public bool ShowFresnelZoneRadiusNo1
		{
			get { return m_cbShowFresnelZoneRadius1.Checked; }
			set
			{
				m_cbShowFresnelZoneRadius1.Checked = value;
				m_btnColorFresnelZoneRadius1.Enabled = value;
				m_FresnelZoneRadius1.Enabled = value;
			}
		}

		public bool ShowFresnelZoneRadiusNo2
		{
			get { return m_cbShowFresnelZoneRadius2.Checked; }
			set
			{
				m_cbShowFresnelZoneRadius2.Checked = value;
				m_btnColorFresnelZoneRadius2.Enabled = value;
				m_FresnelZoneRadius2.Enabled = value;
			}
		}

		public bool ShowFresnelZoneRadiusNo3
		{
			get { return m_cbShowFresnelZoneRadius3.Checked; }
			set
			{
				m_cbShowFresnelZoneRadius3.Checked = value;
				m_btnColorFresnelZoneRadius3.Enabled = value;
				m_FresnelZoneRadius3.Enabled = value;
			}
		}

		public bool ShowKFactorNo2
		{
			get { return m_cbShowKFactor2.Checked; }
			set
			{
				m_cbShowKFactor2.Checked = value;
				m_btnColorKFactor2.Enabled = value;
				m_KFactor2.Enabled = value;
			}
		}

		public bool ShowKFactorNo3
		{
			get { return m_cbShowKFactor3.Checked; }
			set
			{
				m_cbShowKFactor3.Checked = value;
				m_btnColorKFactor3.Enabled = value;
				m_KFactor3.Enabled = value;
			}
		}

		public System.Drawing.Pen FresnelZoneRadiusPenNo1
		{
			get
			{
				m_FresnelZoneRadiusPenNo1.Color = m_btnColorFresnelZoneRadius1.BackColor;
				m_FresnelZoneRadiusPenNo1.Width = (float) m_nudWidthFresnelZone.Value;
				m_FresnelZoneRadiusPenNo1.DashStyle = GetDashStyleIndexForCombo(m_cbPenStyleFresnelZone.SelectedIndex);

				return m_FresnelZoneRadiusPenNo1;
			}
			set
			{ 
				m_FresnelZoneRadiusPenNo1 = value; 
				m_btnColorFresnelZoneRadius1.BackColor = m_FresnelZoneRadiusPenNo1.Color;

				decimal d = NumericUtil.Clamp((decimal) m_FresnelZoneRadiusPenNo1.Width, m_nudWidthFresnelZone.Minimum, m_nudWidthFresnelZone.Maximum);
				m_nudWidthFresnelZone.Value = d;

				m_cbPenStyleFresnelZone.SelectedIndex = this.GetDashStyleIndexForCombo(m_FresnelZoneRadiusPenNo1.DashStyle);
			}
		}

		public System.Drawing.Pen FresnelZoneRadiusPenNo2
		{
			get 
			{
				m_FresnelZoneRadiusPenNo2.Color = m_btnColorFresnelZoneRadius2.BackColor;
				m_FresnelZoneRadiusPenNo2.Width = (float) m_nudWidthFresnelZone.Value;
				m_FresnelZoneRadiusPenNo2.DashStyle = GetDashStyleIndexForCombo(m_cbPenStyleFresnelZone.SelectedIndex);
				
				return m_FresnelZoneRadiusPenNo2;
			}
			set { m_FresnelZoneRadiusPenNo2 = value; m_btnColorFresnelZoneRadius2.BackColor = m_FresnelZoneRadiusPenNo2.Color; }
		}

		public System.Drawing.Pen FresnelZoneRadiusPenNo3
		{
			get 
			{
				m_FresnelZoneRadiusPenNo3.Color = m_btnColorFresnelZoneRadius3.BackColor;
				m_FresnelZoneRadiusPenNo3.Width = (float) m_nudWidthFresnelZone.Value;
				m_FresnelZoneRadiusPenNo3.DashStyle = GetDashStyleIndexForCombo(m_cbPenStyleFresnelZone.SelectedIndex);
				
				return m_FresnelZoneRadiusPenNo3;
			}
			set { m_FresnelZoneRadiusPenNo3 = value; m_btnColorFresnelZoneRadius3.BackColor = m_FresnelZoneRadiusPenNo3.Color; }
		}

		public System.Drawing.Pen KFactorPenNo2
		{
			get
			{
				m_KFactorPenNo2.Color = m_btnColorKFactor2.BackColor;
				m_KFactorPenNo2.Width = (float) m_nudWidthEarthProfileDisplay.Value;
				m_KFactorPenNo2.DashStyle = GetDashStyleIndexForCombo(m_cbPenStyleEarthProfileDisplay.SelectedIndex);

				return m_KFactorPenNo2;
			}
			set
			{ 
				m_KFactorPenNo2 = value; 
				m_btnColorKFactor2.BackColor = m_KFactorPenNo2.Color; 

				decimal d = NumericUtil.Clamp((decimal) m_KFactorPenNo2.Width, m_nudWidthEarthProfileDisplay.Minimum, m_nudWidthEarthProfileDisplay.Maximum);
				m_nudWidthEarthProfileDisplay.Value = d;

				m_cbPenStyleEarthProfileDisplay.SelectedIndex = this.GetDashStyleIndexForCombo(m_KFactorPenNo2.DashStyle);
			}
		}

		public System.Drawing.Pen KFactorPenNo3
		{
			get
			{ 
				m_KFactorPenNo3.Color = m_btnColorKFactor3.BackColor;
				m_KFactorPenNo3.Width = (float) m_nudWidthEarthProfileDisplay.Value;
				m_KFactorPenNo3.DashStyle = GetDashStyleIndexForCombo(m_cbPenStyleEarthProfileDisplay.SelectedIndex);

				return m_KFactorPenNo3; 
			}
			set
			{ 
				m_KFactorPenNo3 = value; 
				m_btnColorKFactor3.BackColor = m_KFactorPenNo3.Color;
			}
		}

		public float VerticalScale
		{
			get { return (float) m_VerticalScale.Value; }
			set { m_VerticalScale.Value = (decimal) value; }
		}

		public bool UseVerticalScale
		{
			get { return m_CBUseVerticalScale.Checked; }
			set
			{
				m_CBUseVerticalScale.Checked = value;
				m_VerticalScale.Enabled = m_CBUseVerticalScale.Checked;
			}
		}

		public System.Drawing.Font GridFont
		{
			get { return m_GridFont; }
			set { m_GridFont = value; }
		}

		public System.Drawing.Color GridFontColor
		{
			get { return m_GridFontColor; }
			set { m_GridFontColor = value; }
		}

		public System.Drawing.Font PrintFont
		{
			get { return m_PrintFont; }
			set { m_PrintFont = value; }
		}

		public System.Drawing.Color PrintFontColor
		{
			get { return m_PrintFontColor; }
			set { m_PrintFontColor = value; }
		}

		public System.Drawing.Color NoLandUseColor
		{
			get { return m_NoLandUseColor; }
			set { m_NoLandUseColor = value; m_btnNoLandUseColor.BackColor = value; }
		}

		public bool Metric { set { m_bMetric = value; if ( m_bMetric ) m_LblUnits.Text = "m"; else m_LblUnits.Text = "ft"; } }
		public double TopScale { set { m_TopScale = value; this.m_VerticalScale.Maximum = (decimal) m_TopScale; } }

		/// <summary>
		/// General stuff overrides TItemCommon::ShowTitleOnChart
		/// bTitleOnChart is a member of class TPathLabelsDlg.
		/// </summary>
		public bool ShowTitleOnChart
		{
			get { return m_PathLabelsDlg.ShowTitleOnChart; }
			set { m_PathLabelsDlg.ShowTitleOnChart = value; }
		}

		public string PlotTitle
		{
			get { return m_PathLabelsDlg.PlotTitle; }
			set { m_PathLabelsDlg.PlotTitle = value; }
		}

		public string PlotSubTitle
		{
			get { return m_PathLabelsDlg.PlotSubTitle; }
			set { m_PathLabelsDlg.PlotSubTitle = value; }
		}

		public string PlotCreationDate
		{
			get { return m_PathLabelsDlg.PlotCreationDate; }
			set { m_PathLabelsDlg.PlotCreationDate = value; }
		}

			// LEGEND
		public string FigureLabel
		{
			get { return m_PathLabelsDlg.FigureLabel; }
			set { m_PathLabelsDlg.FigureLabel = value; }
		}

		/// <summary>
		/// Explanatory Notes
		/// </summary>
		public string Note1
		{
			get { return m_PathLabelsDlg.Note1; }
			set { m_PathLabelsDlg.Note1 = value; }
		}

		public string Note2
		{
			get { return m_PathLabelsDlg.Note2; }
			set{ m_PathLabelsDlg.Note2 = value; }
		}

		public string Note3
		{
			get { return m_PathLabelsDlg.Note3; }
			set { m_PathLabelsDlg.Note3 = value; }
		}

		public string Note4
		{
			get { return m_PathLabelsDlg.Note4; }
			set { m_PathLabelsDlg.Note4 = value; }
		}

		public string Note5
		{
			get { return m_PathLabelsDlg.Note5; }
			set { m_PathLabelsDlg.Note5 = value; }
		}

		public string Note6
		{
			get { return m_PathLabelsDlg.Note6; }
			set { m_PathLabelsDlg.Note6 = value; }
		}

		public string Note7
		{
			get { return m_PathLabelsDlg.Note7; }
			set { m_PathLabelsDlg.Note7 = value; }
		}

		/// <summary>
		/// Data Structure
		/// </summary>
		public string GroundCoverXML { get { return m_GroundCoverXML; } set { m_GroundCoverXML = value; } }

		public bool EarthProfileEnabled
		{
			get { return m_cbShowEarthProfile.Checked; }
			set 
			{ 
				m_cbShowEarthProfile.Checked = value;
				this.groupBoxEarthProfile.Enabled = value;
			}
		}

		private TPathLabelsDlg m_PathLabelsDlg = new TPathLabelsDlg();
		private System.Drawing.Pen m_FresnelZoneRadiusPenNo1 = new System.Drawing.Pen(System.Drawing.Color.Black, 0.1F);
		private System.Drawing.Pen m_FresnelZoneRadiusPenNo2 = new System.Drawing.Pen(System.Drawing.Color.Black, 0.1F);
		private System.Drawing.Pen m_FresnelZoneRadiusPenNo3 = new System.Drawing.Pen(System.Drawing.Color.Black, 0.1F);
		private System.Drawing.Pen m_KFactorPenNo2 = new System.Drawing.Pen(System.Drawing.Color.Black, 0.1F);
		private System.Drawing.Pen m_KFactorPenNo3 = new System.Drawing.Pen(System.Drawing.Color.Black, 0.1F);
		private System.Drawing.Font m_GridFont = new System.Drawing.Font("Arial", 10);
		private System.Drawing.Color m_GridFontColor = System.Drawing.Color.Black;
		private System.Drawing.Font m_PrintFont = new Font("Arial", 10);
		private System.Drawing.Color m_PrintFontColor = Color.Black;
		private System.Drawing.Color m_NoLandUseColor = Color.Black;
		private double m_TopScale = 999.999;
		private bool m_bMetric;
		private System.ComponentModel.IContainer components;

		public enum FillStyleType
		{
			LAND_USE = 0,
			BUILDING_PROFILE
		};

		private string m_GroundCoverXML = "";

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox m_cbShowSignalPath;
		private LineStyle m_lsSignalPath;
		private System.Windows.Forms.GroupBox groupBox3;
		private FillStyle m_fsLandUse;
		private FillStyle m_fsBuildingProfiles;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.CheckBox m_cbShowObstacles;
		private LineStyle m_lsObstacles;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.CheckBox m_cbShowTerrain;
		private LineStyle m_lsTerrain;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBoxEarthProfile;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox m_CBUseVerticalScale;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.CheckBox m_cbShowGrid;
		private LineStyle m_lsGrid;
		private System.Windows.Forms.Label m_LblUnits;
		private System.Windows.Forms.NumericUpDown m_VerticalScale;
		private System.Windows.Forms.Button m_btnSetLabels;
		private System.Windows.Forms.Button m_btnSetGridFont;
		private System.Windows.Forms.Button m_btnSetPrintFont;
		private System.Windows.Forms.FontDialog m_FontDlg;
		private System.Windows.Forms.Button m_btnOK;
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.Button m_btnHelp;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button m_btnNoLandUseColor;
		private System.Windows.Forms.ColorDialog m_ColorDialog;

		private System.Windows.Forms.NumericUpDown m_FresnelZoneRadius3;
		private System.Windows.Forms.CheckBox m_cbShowFresnelZoneRadius3;
		private System.Windows.Forms.NumericUpDown m_FresnelZoneRadius2;
		private System.Windows.Forms.CheckBox m_cbShowFresnelZoneRadius2;
		private System.Windows.Forms.NumericUpDown m_FresnelZoneRadius1;
		private System.Windows.Forms.CheckBox m_cbShowFresnelZoneRadius1;
		private System.Windows.Forms.Button m_btnColorKFactor3;
		private System.Windows.Forms.Button m_btnColorKFactor2;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.NumericUpDown m_nudWidthEarthProfileDisplay;
		private System.Windows.Forms.CheckBox m_cbShowKFactor3;
		private System.Windows.Forms.CheckBox m_cbShowKFactor2;
		private System.Windows.Forms.NumericUpDown m_KFactor3;
		private System.Windows.Forms.NumericUpDown m_KFactor2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button m_btnColorFresnelZoneRadius3;
		private System.Windows.Forms.Button m_btnColorFresnelZoneRadius2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button m_btnColorFresnelZoneRadius1;
		private System.Windows.Forms.NumericUpDown m_nudWidthFresnelZone;
		protected LineStyle.PenStyleComboBox m_cbPenStyleEarthProfileDisplay;
		protected LineStyle.PenStyleComboBox m_cbPenStyleFresnelZone;
		private System.Windows.Forms.CheckBox m_cbShowEarthProfile;
		private System.Windows.Forms.CheckBox m_cbShowFresnel;

		public enum LineStyleType
		{
			SIGNAL_PATH = 0,
			TERRAIN,
			EARTH_PROFILE,
			OBSTACLES,
			FRESNEL,
			GRID
		};


		public LinkStudyPrefs()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.m_VerticalScale.Maximum = (decimal) m_TopScale;
			m_fsLandUse.SetColorsCallback = new FillStyle.SetColorsDelegate(this.SetGroundCoverColors);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Accessors

		public bool ShowItem (FillStyleType fillStyleType)
		{
			bool result = false;

			switch (fillStyleType)
			{
				case FillStyleType.LAND_USE:
					result = m_fsLandUse.ShowData;
					break;

				case FillStyleType.BUILDING_PROFILE:
					result = m_fsBuildingProfiles.ShowData;
					break;
			}

			return result;
		}

		public bool ShowItem (LineStyleType lineStyleType)
		{
			bool result = false;

			switch (lineStyleType)
			{
				case LineStyleType.SIGNAL_PATH:
						result = m_cbShowSignalPath.Checked;
					break;

				case LineStyleType.TERRAIN:
					result = m_cbShowTerrain.Checked;
					break;

				case LineStyleType.EARTH_PROFILE:
					result = m_cbShowEarthProfile.Checked;
					break;

				case LineStyleType.OBSTACLES:
					result = m_cbShowObstacles.Checked;
					break;

				case LineStyleType.FRESNEL:
					result = m_cbShowFresnel.Checked;
					break;

				case LineStyleType.GRID:
					result = m_cbShowGrid.Checked;
					break;

				default:
					break;
			}

			return result;
		}

		public System.Drawing.Brush GetFillStyleBrush (FillStyleType fillStyleType)
		{
			if ( fillStyleType == FillStyleType.LAND_USE ) return m_fsLandUse.theBrush;
			else return m_fsBuildingProfiles.theBrush;
		}

		public System.Drawing.Pen GetLineStylePen (LineStyleType lineStyleType)
		{
			System.Drawing.Pen result = new System.Drawing.Pen(System.Drawing.Color.Black);


			switch (lineStyleType)
			{
				case LineStyleType.SIGNAL_PATH:
					result = m_lsSignalPath.thePen;
					break;

				case LineStyleType.TERRAIN:

					result = m_lsTerrain.thePen;
					break;

				case LineStyleType.EARTH_PROFILE:
					result = KFactorPenNo2;
					break;

				case LineStyleType.OBSTACLES:

					result = m_lsObstacles.thePen;
					break;

				case LineStyleType.FRESNEL:

					result = FresnelZoneRadiusPenNo1;
					break;

				case LineStyleType.GRID:

					result = m_lsGrid.thePen;
					break;

				default:
					break;
			}

			return result;
		}

		public void AddFillStyleInfo (FillStyleType fillStyleType, bool bShow, System.Drawing.Brush theBrush)
		{
			if (theBrush == null) return;

			switch (fillStyleType)
			{
				case FillStyleType.LAND_USE:
					m_fsLandUse.theBrush = theBrush;
					m_fsLandUse.ShowData = bShow;
					break;

				case FillStyleType.BUILDING_PROFILE:
					m_fsBuildingProfiles.theBrush = theBrush;
					m_fsBuildingProfiles.ShowData = bShow;
					break;

				default:
					break;
			}
		}

		public void AddLineStyleInfo (LineStyleType lineStyleType, bool bShow, Pen thePen)
		{
			System.Windows.Forms.CheckBox pCheckBox = null;

			LineStyleInfo pInfo = new LineStyleInfo();
			pInfo.Show = bShow;
			decimal d;

			switch (lineStyleType)
			{
				case LineStyleType.SIGNAL_PATH:
					pCheckBox = m_cbShowSignalPath;
					pInfo.LineStyle = m_lsSignalPath;
					break;

				case LineStyleType.TERRAIN:
					pCheckBox = m_cbShowTerrain;
					pInfo.LineStyle = m_lsTerrain;
					break;

				case LineStyleType.EARTH_PROFILE:
					pCheckBox = null;
					m_cbShowEarthProfile.Checked = bShow;
					this.groupBoxEarthProfile.Enabled = bShow;

					m_cbPenStyleEarthProfileDisplay.ComboPen = thePen;
					m_cbPenStyleEarthProfileDisplay.penColor = Color.Black;

					d = NumericUtil.Clamp((decimal) thePen.Width, m_nudWidthEarthProfileDisplay.Minimum, m_nudWidthEarthProfileDisplay.Maximum);
					m_nudWidthEarthProfileDisplay.Value = d;
					break;

				case LineStyleType.OBSTACLES:
					pCheckBox = m_cbShowObstacles;
					pInfo.LineStyle = m_lsObstacles;
					break;

				case LineStyleType.FRESNEL:
					pCheckBox = null;
					m_cbShowFresnel.Checked = bShow;

					m_cbPenStyleFresnelZone.ComboPen = thePen;
					m_cbPenStyleFresnelZone.penColor = Color.Black;

					decimal e = NumericUtil.Clamp((decimal) thePen.Width, m_nudWidthFresnelZone.Minimum, m_nudWidthFresnelZone.Maximum);
					m_nudWidthFresnelZone.Value = e;
					break;

				case LineStyleType.GRID:
					pCheckBox = m_cbShowGrid;
					pInfo.LineStyle = m_lsGrid;
					break;

				default:
					break;
			}

			if ( pCheckBox != null )
			{
				pInfo.LineStyle.thePen = thePen;
				pCheckBox.Checked = bShow;

				if ( !pCheckBox.Checked ) pInfo.LineStyle.Enabled = false;
			}
		} // AddLineStyleInfo()

		#endregion

		private class LineStyleInfo
		{
			private bool	m_bShow;
			private LineStyle m_LineStyle;

			public bool Show { get { return m_bShow; } set { m_bShow = value; } }
			public LineStyle LineStyle { get { return m_LineStyle; } set { m_LineStyle = value; } }
		};

		private void m_btnSetGridFont_Click(object sender, System.EventArgs e)
		{
			m_FontDlg.Font = m_GridFont;
			m_FontDlg.Color = m_GridFontColor;
			
			if ( m_FontDlg.ShowDialog() == DialogResult.OK )
			{
				m_GridFont = m_FontDlg.Font;
				m_GridFontColor = m_FontDlg.Color;
			}
		}

		private void m_btnSetPrintFont_Click(object sender, System.EventArgs e)
		{
			m_FontDlg.Font = m_PrintFont;
			m_FontDlg.Color = m_PrintFontColor;
			
			if ( m_FontDlg.ShowDialog() == DialogResult.OK )
			{
				m_PrintFont = m_FontDlg.Font;
				m_PrintFontColor = m_FontDlg.Color;
			}
		}

		private void m_btnSetLabels_Click(object sender, System.EventArgs e)
		{
			m_PathLabelsDlg.ShowDialog();
		}

		private void ShowCB_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bChecked = ((System.Windows.Forms.CheckBox) sender).Checked;

			if ( sender == m_cbShowSignalPath ) m_lsSignalPath.Enabled = bChecked;
			else if ( sender == this.m_cbShowEarthProfile ) { }
			else if ( sender == this.m_cbShowFresnel ) { }
			else if ( sender == m_cbShowTerrain ) m_lsTerrain.Enabled = bChecked;
			else if ( sender == m_cbShowObstacles ) m_lsObstacles.Enabled = bChecked;
			else if ( sender == m_cbShowGrid ) m_lsGrid.Enabled = bChecked;
			else if ( sender == m_CBUseVerticalScale ) m_VerticalScale.Enabled = bChecked;
			else if ( sender == m_cbShowKFactor2 ) 
			{
				m_KFactor2.Enabled = bChecked;
				m_btnColorKFactor2.Enabled = bChecked;
			}
			else if ( sender == m_cbShowKFactor3 ) 
			{ 
				m_KFactor3.Enabled = bChecked;
				m_btnColorKFactor3.Enabled = bChecked;
			}
			else if ( sender == m_cbShowFresnelZoneRadius1 ) 
			{
				m_FresnelZoneRadius1.Enabled = bChecked;
				m_btnColorFresnelZoneRadius1.Enabled = bChecked;
			}
			else if ( sender == m_cbShowFresnelZoneRadius2 ) 
			{
				m_FresnelZoneRadius2.Enabled = bChecked;
				m_btnColorFresnelZoneRadius2.Enabled = bChecked;
			}
			else if ( sender == m_cbShowFresnelZoneRadius3 ) 
			{
				m_FresnelZoneRadius3.Enabled = bChecked;
				m_btnColorFresnelZoneRadius3.Enabled = bChecked;
			}
		}

		private int GetDashStyleIndexForCombo (DashStyle dashStyle)
		{
			int result = 0;

			result = (int) dashStyle;

			if (result > 4 || result < 0) result = 0;

			return result;
		}
		private DashStyle GetDashStyleIndexForCombo (int indexNum)
		{
			DashStyle result = DashStyle.Solid;


			switch (indexNum)
			{

				case 1:
					result = DashStyle.Dash;
					break;

				case 2:
					result = DashStyle.Dot;
					break;

				case 3:
					result = DashStyle.DashDot;
					break;

				case 4:
					result = DashStyle.DashDotDot;
					break;

				default:
					result = DashStyle.Solid;
					break;

			}

			return result;
		}

		private void SetGroundCoverColors()
		{
			LanduseColorDialog dialog = new LanduseColorDialog();
			dialog.setMessageString(m_GroundCoverXML);
			dialog.LandUseVisible = false;

			if (dialog.ShowDialog() == DialogResult.OK)
				this.m_GroundCoverXML = dialog.getResult();
		}

		private void m_btnNoLandUseColor_Click(object sender, System.EventArgs e)
		{
			m_ColorDialog.Color = m_btnNoLandUseColor.BackColor;

			if ( m_ColorDialog.ShowDialog() == DialogResult.OK )
			{
				m_btnNoLandUseColor.BackColor = m_ColorDialog.Color;
				m_NoLandUseColor = m_ColorDialog.Color;
			}
		}

		private void m_btnColorKFactor2_Click(object sender, System.EventArgs e)
		{
			m_ColorDialog.Color = m_btnColorKFactor2.BackColor;

			if ( m_ColorDialog.ShowDialog() == DialogResult.OK )
				m_btnColorKFactor2.BackColor = m_ColorDialog.Color;
		}

		private void m_btnColorKFactor3_Click(object sender, System.EventArgs e)
		{
			m_ColorDialog.Color = m_btnColorKFactor3.BackColor;

			if ( m_ColorDialog.ShowDialog() == DialogResult.OK )
				m_btnColorKFactor3.BackColor = m_ColorDialog.Color;
		}

		private void m_btnColorFresnelZoneRadius1_Click(object sender, System.EventArgs e)
		{
			m_ColorDialog.Color = m_btnColorFresnelZoneRadius1.BackColor;

			if ( m_ColorDialog.ShowDialog() == DialogResult.OK )
				m_btnColorFresnelZoneRadius1.BackColor = m_ColorDialog.Color;
		}

		private void m_btnColorFresnelZoneRadius2_Click(object sender, System.EventArgs e)
		{
			m_ColorDialog.Color = m_btnColorFresnelZoneRadius2.BackColor;

			if ( m_ColorDialog.ShowDialog() == DialogResult.OK )
				m_btnColorFresnelZoneRadius2.BackColor = m_ColorDialog.Color;
		}

		private void m_btnColorFresnelZoneRadius3_Click(object sender, System.EventArgs e)
		{
			m_ColorDialog.Color = m_btnColorFresnelZoneRadius3.BackColor;

			if ( m_ColorDialog.ShowDialog() == DialogResult.OK )
				m_btnColorFresnelZoneRadius3.BackColor = m_ColorDialog.Color;
		}

		private void m_btnHelp_Click(object sender, System.EventArgs e)
		{
			CSharpHelpEngine.openHelpContents("linkstudycolorsdlg");
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_VerticalScale = new System.Windows.Forms.NumericUpDown();
			this.m_LblUnits = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.m_CBUseVerticalScale = new System.Windows.Forms.CheckBox();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.m_cbShowGrid = new System.Windows.Forms.CheckBox();
			this.m_lsGrid = new LineStyle();
			this.groupBoxEarthProfile = new System.Windows.Forms.GroupBox();
			this.m_cbShowEarthProfile = new System.Windows.Forms.CheckBox();
			this.m_btnColorKFactor3 = new System.Windows.Forms.Button();
			this.m_btnColorKFactor2 = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.m_nudWidthEarthProfileDisplay = new System.Windows.Forms.NumericUpDown();
			this.m_cbPenStyleEarthProfileDisplay = new LineStyle.PenStyleComboBox();
			this.m_cbShowKFactor3 = new System.Windows.Forms.CheckBox();
			this.m_cbShowKFactor2 = new System.Windows.Forms.CheckBox();
			this.m_KFactor3 = new System.Windows.Forms.NumericUpDown();
			this.m_KFactor2 = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.m_cbShowObstacles = new System.Windows.Forms.CheckBox();
			this.m_lsObstacles = new LineStyle();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.m_cbShowTerrain = new System.Windows.Forms.CheckBox();
			this.m_lsTerrain = new LineStyle();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.m_cbShowFresnel = new System.Windows.Forms.CheckBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.m_btnColorFresnelZoneRadius3 = new System.Windows.Forms.Button();
			this.m_btnColorFresnelZoneRadius2 = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.m_btnColorFresnelZoneRadius1 = new System.Windows.Forms.Button();
			this.m_nudWidthFresnelZone = new System.Windows.Forms.NumericUpDown();
			this.m_cbPenStyleFresnelZone = new LineStyle.PenStyleComboBox();
			this.m_FresnelZoneRadius3 = new System.Windows.Forms.NumericUpDown();
			this.m_cbShowFresnelZoneRadius3 = new System.Windows.Forms.CheckBox();
			this.m_FresnelZoneRadius2 = new System.Windows.Forms.NumericUpDown();
			this.m_cbShowFresnelZoneRadius2 = new System.Windows.Forms.CheckBox();
			this.m_FresnelZoneRadius1 = new System.Windows.Forms.NumericUpDown();
			this.m_cbShowFresnelZoneRadius1 = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.m_cbShowSignalPath = new System.Windows.Forms.CheckBox();
			this.m_lsSignalPath = new LineStyle();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.m_btnNoLandUseColor = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.m_fsBuildingProfiles = new FillStyle();
			this.m_fsLandUse = new FillStyle();
			this.m_btnSetLabels = new System.Windows.Forms.Button();
			this.m_btnSetGridFont = new System.Windows.Forms.Button();
			this.m_btnSetPrintFont = new System.Windows.Forms.Button();
			this.m_FontDlg = new System.Windows.Forms.FontDialog();
			this.m_btnOK = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_btnHelp = new System.Windows.Forms.Button();
			this.m_ColorDialog = new System.Windows.Forms.ColorDialog();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_VerticalScale)).BeginInit();
			this.groupBox8.SuspendLayout();
			this.groupBoxEarthProfile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_nudWidthEarthProfileDisplay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_KFactor3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_KFactor2)).BeginInit();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_nudWidthFresnelZone)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_FresnelZoneRadius3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_FresnelZoneRadius2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_FresnelZoneRadius1)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.m_VerticalScale);
			this.groupBox1.Controls.Add(this.m_LblUnits);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.m_CBUseVerticalScale);
			this.groupBox1.Controls.Add(this.groupBox8);
			this.groupBox1.Controls.Add(this.groupBoxEarthProfile);
			this.groupBox1.Controls.Add(this.groupBox6);
			this.groupBox1.Controls.Add(this.groupBox5);
			this.groupBox1.Controls.Add(this.groupBox4);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(753, 418);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Lines Styles:";
			// 
			// m_VerticalScale
			// 
			this.m_VerticalScale.DecimalPlaces = 3;
			this.m_VerticalScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_VerticalScale.Location = new System.Drawing.Point(538, 355);
			this.m_VerticalScale.Maximum = new decimal(new int[] {
																	 999999,
																	 0,
																	 0,
																	 196608});
			this.m_VerticalScale.Name = "m_VerticalScale";
			this.m_VerticalScale.Size = new System.Drawing.Size(99, 20);
			this.m_VerticalScale.TabIndex = 8;
			this.m_VerticalScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// m_LblUnits
			// 
			this.m_LblUnits.AutoSize = true;
			this.m_LblUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_LblUnits.Location = new System.Drawing.Point(643, 358);
			this.m_LblUnits.Name = "m_LblUnits";
			this.m_LblUnits.Size = new System.Drawing.Size(15, 13);
			this.m_LblUnits.TabIndex = 7;
			this.m_LblUnits.Text = "m";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(370, 358);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(162, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Height per vertical scale division:";
			// 
			// m_CBUseVerticalScale
			// 
			this.m_CBUseVerticalScale.AutoSize = true;
			this.m_CBUseVerticalScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_CBUseVerticalScale.Location = new System.Drawing.Point(369, 331);
			this.m_CBUseVerticalScale.Name = "m_CBUseVerticalScale";
			this.m_CBUseVerticalScale.Size = new System.Drawing.Size(157, 17);
			this.m_CBUseVerticalScale.TabIndex = 5;
			this.m_CBUseVerticalScale.Text = "Set vertical scale manually?";
			this.m_CBUseVerticalScale.UseVisualStyleBackColor = true;
			this.m_CBUseVerticalScale.CheckedChanged += new System.EventHandler(this.ShowCB_CheckedChanged);
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.m_cbShowGrid);
			this.groupBox8.Controls.Add(this.m_lsGrid);
			this.groupBox8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox8.Location = new System.Drawing.Point(363, 227);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(351, 98);
			this.groupBox8.TabIndex = 4;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "Grid Lines:";
			// 
			// m_cbShowGrid
			// 
			this.m_cbShowGrid.AutoSize = true;
			this.m_cbShowGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cbShowGrid.Location = new System.Drawing.Point(6, 19);
			this.m_cbShowGrid.Name = "m_cbShowGrid";
			this.m_cbShowGrid.Size = new System.Drawing.Size(79, 17);
			this.m_cbShowGrid.TabIndex = 0;
			this.m_cbShowGrid.Text = "Show grid?";
			this.m_cbShowGrid.UseVisualStyleBackColor = true;
			this.m_cbShowGrid.CheckedChanged += new System.EventHandler(this.ShowCB_CheckedChanged);
			// 
			// m_lsGrid
			// 
			this.m_lsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lsGrid.Location = new System.Drawing.Point(6, 42);
			this.m_lsGrid.Name = "m_lsGrid";
			this.m_lsGrid.Size = new System.Drawing.Size(339, 50);
			this.m_lsGrid.TabIndex = 0;
			// 
			// groupBoxEarthProfile
			// 
			this.groupBoxEarthProfile.Controls.Add(this.m_cbShowEarthProfile);
			this.groupBoxEarthProfile.Controls.Add(this.m_btnColorKFactor3);
			this.groupBoxEarthProfile.Controls.Add(this.m_btnColorKFactor2);
			this.groupBoxEarthProfile.Controls.Add(this.label9);
			this.groupBoxEarthProfile.Controls.Add(this.label11);
			this.groupBoxEarthProfile.Controls.Add(this.m_nudWidthEarthProfileDisplay);
			this.groupBoxEarthProfile.Controls.Add(this.m_cbPenStyleEarthProfileDisplay);
			this.groupBoxEarthProfile.Controls.Add(this.m_cbShowKFactor3);
			this.groupBoxEarthProfile.Controls.Add(this.m_cbShowKFactor2);
			this.groupBoxEarthProfile.Controls.Add(this.m_KFactor3);
			this.groupBoxEarthProfile.Controls.Add(this.m_KFactor2);
			this.groupBoxEarthProfile.Controls.Add(this.label4);
			this.groupBoxEarthProfile.Controls.Add(this.label3);
			this.groupBoxEarthProfile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxEarthProfile.Location = new System.Drawing.Point(6, 123);
			this.groupBoxEarthProfile.Name = "groupBoxEarthProfile";
			this.groupBoxEarthProfile.Size = new System.Drawing.Size(351, 130);
			this.groupBoxEarthProfile.TabIndex = 3;
			this.groupBoxEarthProfile.TabStop = false;
			this.groupBoxEarthProfile.Text = "Earth Profile Display:";
			// 
			// m_cbShowEarthProfile
			// 
			this.m_cbShowEarthProfile.AutoSize = true;
			this.m_cbShowEarthProfile.Location = new System.Drawing.Point(330, 18);
			this.m_cbShowEarthProfile.Name = "m_cbShowEarthProfile";
			this.m_cbShowEarthProfile.Size = new System.Drawing.Size(15, 14);
			this.m_cbShowEarthProfile.TabIndex = 20;
			this.m_cbShowEarthProfile.UseVisualStyleBackColor = true;
			this.m_cbShowEarthProfile.Visible = false;
			// 
			// m_btnColorKFactor3
			// 
			this.m_btnColorKFactor3.BackColor = System.Drawing.SystemColors.Control;
			this.m_btnColorKFactor3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_btnColorKFactor3.Location = new System.Drawing.Point(277, 100);
			this.m_btnColorKFactor3.Name = "m_btnColorKFactor3";
			this.m_btnColorKFactor3.Size = new System.Drawing.Size(63, 20);
			this.m_btnColorKFactor3.TabIndex = 19;
			this.m_btnColorKFactor3.Text = "Color";
			this.m_btnColorKFactor3.UseVisualStyleBackColor = false;
			this.m_btnColorKFactor3.Click += new System.EventHandler(this.m_btnColorKFactor3_Click);
			// 
			// m_btnColorKFactor2
			// 
			this.m_btnColorKFactor2.BackColor = System.Drawing.SystemColors.Control;
			this.m_btnColorKFactor2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_btnColorKFactor2.Location = new System.Drawing.Point(277, 76);
			this.m_btnColorKFactor2.Name = "m_btnColorKFactor2";
			this.m_btnColorKFactor2.Size = new System.Drawing.Size(63, 20);
			this.m_btnColorKFactor2.TabIndex = 18;
			this.m_btnColorKFactor2.Text = "Color";
			this.m_btnColorKFactor2.UseVisualStyleBackColor = false;
			this.m_btnColorKFactor2.Click += new System.EventHandler(this.m_btnColorKFactor2_Click);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label9.Location = new System.Drawing.Point(167, 20);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(63, 13);
			this.label9.TabIndex = 17;
			this.label9.Text = "Width (mm):";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label11.Location = new System.Drawing.Point(2, 19);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(56, 13);
			this.label11.TabIndex = 15;
			this.label11.Tag = "";
			this.label11.Text = "Line Style:";
			// 
			// m_nudWidthEarthProfileDisplay
			// 
			this.m_nudWidthEarthProfileDisplay.DecimalPlaces = 1;
			this.m_nudWidthEarthProfileDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_nudWidthEarthProfileDisplay.Increment = new decimal(new int[] {
																					 1,
																					 0,
																					 0,
																					 65536});
			this.m_nudWidthEarthProfileDisplay.Location = new System.Drawing.Point(170, 39);
			this.m_nudWidthEarthProfileDisplay.Maximum = new decimal(new int[] {
																				   5,
																				   0,
																				   0,
																				   0});
			this.m_nudWidthEarthProfileDisplay.Minimum = new decimal(new int[] {
																				   1,
																				   0,
																				   0,
																				   65536});
			this.m_nudWidthEarthProfileDisplay.Name = "m_nudWidthEarthProfileDisplay";
			this.m_nudWidthEarthProfileDisplay.Size = new System.Drawing.Size(49, 20);
			this.m_nudWidthEarthProfileDisplay.TabIndex = 13;
			this.m_nudWidthEarthProfileDisplay.Value = new decimal(new int[] {
																				 1,
																				 0,
																				 0,
																				 65536});
			// 
			// m_cbPenStyleEarthProfileDisplay
			// 
			this.m_cbPenStyleEarthProfileDisplay.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_cbPenStyleEarthProfileDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cbPenStyleEarthProfileDisplay.FormattingEnabled = true;
			this.m_cbPenStyleEarthProfileDisplay.Location = new System.Drawing.Point(5, 38);
			this.m_cbPenStyleEarthProfileDisplay.Name = "m_cbPenStyleEarthProfileDisplay";
			this.m_cbPenStyleEarthProfileDisplay.Size = new System.Drawing.Size(121, 21);
			this.m_cbPenStyleEarthProfileDisplay.TabIndex = 12;
			// 
			// m_cbShowKFactor3
			// 
			this.m_cbShowKFactor3.AutoSize = true;
			this.m_cbShowKFactor3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cbShowKFactor3.Location = new System.Drawing.Point(7, 103);
			this.m_cbShowKFactor3.Name = "m_cbShowKFactor3";
			this.m_cbShowKFactor3.Size = new System.Drawing.Size(59, 17);
			this.m_cbShowKFactor3.TabIndex = 11;
			this.m_cbShowKFactor3.Text = "Show?";
			this.m_cbShowKFactor3.UseVisualStyleBackColor = true;
			this.m_cbShowKFactor3.CheckedChanged += new System.EventHandler(this.ShowCB_CheckedChanged);
			// 
			// m_cbShowKFactor2
			// 
			this.m_cbShowKFactor2.AutoSize = true;
			this.m_cbShowKFactor2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cbShowKFactor2.Location = new System.Drawing.Point(7, 77);
			this.m_cbShowKFactor2.Name = "m_cbShowKFactor2";
			this.m_cbShowKFactor2.Size = new System.Drawing.Size(59, 17);
			this.m_cbShowKFactor2.TabIndex = 10;
			this.m_cbShowKFactor2.Text = "Show?";
			this.m_cbShowKFactor2.UseVisualStyleBackColor = true;
			this.m_cbShowKFactor2.CheckedChanged += new System.EventHandler(this.ShowCB_CheckedChanged);
			// 
			// m_KFactor3
			// 
			this.m_KFactor3.DecimalPlaces = 3;
			this.m_KFactor3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_KFactor3.Location = new System.Drawing.Point(151, 99);
			this.m_KFactor3.Maximum = new decimal(new int[] {
																99999,
																0,
																0,
																196608});
			this.m_KFactor3.Minimum = new decimal(new int[] {
																1,
																0,
																0,
																196608});
			this.m_KFactor3.Name = "m_KFactor3";
			this.m_KFactor3.Size = new System.Drawing.Size(120, 20);
			this.m_KFactor3.TabIndex = 9;
			this.m_KFactor3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_KFactor3.Value = new decimal(new int[] {
															  1,
															  0,
															  0,
															  196608});
			// 
			// m_KFactor2
			// 
			this.m_KFactor2.DecimalPlaces = 3;
			this.m_KFactor2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_KFactor2.Location = new System.Drawing.Point(151, 76);
			this.m_KFactor2.Maximum = new decimal(new int[] {
																99999,
																0,
																0,
																196608});
			this.m_KFactor2.Minimum = new decimal(new int[] {
																1,
																0,
																0,
																196608});
			this.m_KFactor2.Name = "m_KFactor2";
			this.m_KFactor2.Size = new System.Drawing.Size(120, 20);
			this.m_KFactor2.TabIndex = 8;
			this.m_KFactor2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_KFactor2.Value = new decimal(new int[] {
															  1,
															  0,
															  0,
															  196608});
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(79, 104);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(63, 13);
			this.label4.TabIndex = 3;
			this.label4.Text = "K factor #3:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(80, 78);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(63, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "K factor #2:";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.m_cbShowObstacles);
			this.groupBox6.Controls.Add(this.m_lsObstacles);
			this.groupBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox6.Location = new System.Drawing.Point(363, 123);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(351, 98);
			this.groupBox6.TabIndex = 2;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Obstacles (Trees/Buildings):";
			// 
			// m_cbShowObstacles
			// 
			this.m_cbShowObstacles.AutoSize = true;
			this.m_cbShowObstacles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cbShowObstacles.Location = new System.Drawing.Point(6, 19);
			this.m_cbShowObstacles.Name = "m_cbShowObstacles";
			this.m_cbShowObstacles.Size = new System.Drawing.Size(107, 17);
			this.m_cbShowObstacles.TabIndex = 0;
			this.m_cbShowObstacles.Text = "Show obstacles?";
			this.m_cbShowObstacles.UseVisualStyleBackColor = true;
			this.m_cbShowObstacles.CheckedChanged += new System.EventHandler(this.ShowCB_CheckedChanged);
			// 
			// m_lsObstacles
			// 
			this.m_lsObstacles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lsObstacles.Location = new System.Drawing.Point(6, 42);
			this.m_lsObstacles.Name = "m_lsObstacles";
			this.m_lsObstacles.Size = new System.Drawing.Size(339, 50);
			this.m_lsObstacles.TabIndex = 0;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.m_cbShowTerrain);
			this.groupBox5.Controls.Add(this.m_lsTerrain);
			this.groupBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox5.Location = new System.Drawing.Point(363, 19);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(351, 98);
			this.groupBox5.TabIndex = 2;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Terrain Path:";
			// 
			// m_cbShowTerrain
			// 
			this.m_cbShowTerrain.AutoSize = true;
			this.m_cbShowTerrain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cbShowTerrain.Location = new System.Drawing.Point(6, 19);
			this.m_cbShowTerrain.Name = "m_cbShowTerrain";
			this.m_cbShowTerrain.Size = new System.Drawing.Size(122, 17);
			this.m_cbShowTerrain.TabIndex = 0;
			this.m_cbShowTerrain.Text = "Show terrain profile?";
			this.m_cbShowTerrain.UseVisualStyleBackColor = true;
			this.m_cbShowTerrain.CheckedChanged += new System.EventHandler(this.ShowCB_CheckedChanged);
			// 
			// m_lsTerrain
			// 
			this.m_lsTerrain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lsTerrain.Location = new System.Drawing.Point(6, 42);
			this.m_lsTerrain.Name = "m_lsTerrain";
			this.m_lsTerrain.Size = new System.Drawing.Size(339, 50);
			this.m_lsTerrain.TabIndex = 0;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.m_cbShowFresnel);
			this.groupBox4.Controls.Add(this.label10);
			this.groupBox4.Controls.Add(this.label7);
			this.groupBox4.Controls.Add(this.label2);
			this.groupBox4.Controls.Add(this.m_btnColorFresnelZoneRadius3);
			this.groupBox4.Controls.Add(this.m_btnColorFresnelZoneRadius2);
			this.groupBox4.Controls.Add(this.label6);
			this.groupBox4.Controls.Add(this.label8);
			this.groupBox4.Controls.Add(this.m_btnColorFresnelZoneRadius1);
			this.groupBox4.Controls.Add(this.m_nudWidthFresnelZone);
			this.groupBox4.Controls.Add(this.m_cbPenStyleFresnelZone);
			this.groupBox4.Controls.Add(this.m_FresnelZoneRadius3);
			this.groupBox4.Controls.Add(this.m_cbShowFresnelZoneRadius3);
			this.groupBox4.Controls.Add(this.m_FresnelZoneRadius2);
			this.groupBox4.Controls.Add(this.m_cbShowFresnelZoneRadius2);
			this.groupBox4.Controls.Add(this.m_FresnelZoneRadius1);
			this.groupBox4.Controls.Add(this.m_cbShowFresnelZoneRadius1);
			this.groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox4.Location = new System.Drawing.Point(5, 260);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(351, 150);
			this.groupBox4.TabIndex = 2;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Fresnel Zone:";
			// 
			// m_cbShowFresnel
			// 
			this.m_cbShowFresnel.AutoSize = true;
			this.m_cbShowFresnel.Location = new System.Drawing.Point(330, 18);
			this.m_cbShowFresnel.Name = "m_cbShowFresnel";
			this.m_cbShowFresnel.Size = new System.Drawing.Size(15, 14);
			this.m_cbShowFresnel.TabIndex = 24;
			this.m_cbShowFresnel.UseVisualStyleBackColor = true;
			this.m_cbShowFresnel.Visible = false;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.Location = new System.Drawing.Point(66, 118);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(124, 13);
			this.label10.TabIndex = 23;
			this.label10.Text = "Fresnel Zone Radius #3:";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(66, 95);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(124, 13);
			this.label7.TabIndex = 22;
			this.label7.Text = "Fresnel Zone Radius #2:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(66, 74);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(124, 13);
			this.label2.TabIndex = 21;
			this.label2.Text = "Fresnel Zone Radius #1:";
			// 
			// m_btnColorFresnelZoneRadius3
			// 
			this.m_btnColorFresnelZoneRadius3.BackColor = System.Drawing.SystemColors.Control;
			this.m_btnColorFresnelZoneRadius3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_btnColorFresnelZoneRadius3.Location = new System.Drawing.Point(279, 118);
			this.m_btnColorFresnelZoneRadius3.Name = "m_btnColorFresnelZoneRadius3";
			this.m_btnColorFresnelZoneRadius3.Size = new System.Drawing.Size(63, 20);
			this.m_btnColorFresnelZoneRadius3.TabIndex = 20;
			this.m_btnColorFresnelZoneRadius3.Text = "Color";
			this.m_btnColorFresnelZoneRadius3.UseVisualStyleBackColor = false;
			this.m_btnColorFresnelZoneRadius3.Click += new System.EventHandler(this.m_btnColorFresnelZoneRadius3_Click);
			// 
			// m_btnColorFresnelZoneRadius2
			// 
			this.m_btnColorFresnelZoneRadius2.BackColor = System.Drawing.SystemColors.Control;
			this.m_btnColorFresnelZoneRadius2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_btnColorFresnelZoneRadius2.Location = new System.Drawing.Point(279, 94);
			this.m_btnColorFresnelZoneRadius2.Name = "m_btnColorFresnelZoneRadius2";
			this.m_btnColorFresnelZoneRadius2.Size = new System.Drawing.Size(63, 20);
			this.m_btnColorFresnelZoneRadius2.TabIndex = 19;
			this.m_btnColorFresnelZoneRadius2.Text = "Color";
			this.m_btnColorFresnelZoneRadius2.UseVisualStyleBackColor = false;
			this.m_btnColorFresnelZoneRadius2.Click += new System.EventHandler(this.m_btnColorFresnelZoneRadius2_Click);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(168, 20);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(63, 13);
			this.label6.TabIndex = 18;
			this.label6.Text = "Width (mm):";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.Location = new System.Drawing.Point(3, 19);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 13);
			this.label8.TabIndex = 16;
			this.label8.Tag = "";
			this.label8.Text = "Line Style:";
			// 
			// m_btnColorFresnelZoneRadius1
			// 
			this.m_btnColorFresnelZoneRadius1.BackColor = System.Drawing.SystemColors.Control;
			this.m_btnColorFresnelZoneRadius1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_btnColorFresnelZoneRadius1.Location = new System.Drawing.Point(279, 70);
			this.m_btnColorFresnelZoneRadius1.Name = "m_btnColorFresnelZoneRadius1";
			this.m_btnColorFresnelZoneRadius1.Size = new System.Drawing.Size(63, 20);
			this.m_btnColorFresnelZoneRadius1.TabIndex = 15;
			this.m_btnColorFresnelZoneRadius1.Text = "Color";
			this.m_btnColorFresnelZoneRadius1.UseVisualStyleBackColor = false;
			this.m_btnColorFresnelZoneRadius1.Click += new System.EventHandler(this.m_btnColorFresnelZoneRadius1_Click);
			// 
			// m_nudWidthFresnelZone
			// 
			this.m_nudWidthFresnelZone.DecimalPlaces = 1;
			this.m_nudWidthFresnelZone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_nudWidthFresnelZone.Increment = new decimal(new int[] {
																			 1,
																			 0,
																			 0,
																			 65536});
			this.m_nudWidthFresnelZone.Location = new System.Drawing.Point(171, 39);
			this.m_nudWidthFresnelZone.Maximum = new decimal(new int[] {
																		   5,
																		   0,
																		   0,
																		   0});
			this.m_nudWidthFresnelZone.Minimum = new decimal(new int[] {
																		   1,
																		   0,
																		   0,
																		   65536});
			this.m_nudWidthFresnelZone.Name = "m_nudWidthFresnelZone";
			this.m_nudWidthFresnelZone.Size = new System.Drawing.Size(49, 20);
			this.m_nudWidthFresnelZone.TabIndex = 14;
			this.m_nudWidthFresnelZone.Value = new decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 65536});
			// 
			// m_cbPenStyleFresnelZone
			// 
			this.m_cbPenStyleFresnelZone.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_cbPenStyleFresnelZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cbPenStyleFresnelZone.FormattingEnabled = true;
			this.m_cbPenStyleFresnelZone.Location = new System.Drawing.Point(6, 38);
			this.m_cbPenStyleFresnelZone.Name = "m_cbPenStyleFresnelZone";
			this.m_cbPenStyleFresnelZone.Size = new System.Drawing.Size(121, 21);
			this.m_cbPenStyleFresnelZone.TabIndex = 13;
			// 
			// m_FresnelZoneRadius3
			// 
			this.m_FresnelZoneRadius3.DecimalPlaces = 2;
			this.m_FresnelZoneRadius3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_FresnelZoneRadius3.Increment = new decimal(new int[] {
																			1,
																			0,
																			0,
																			65536});
			this.m_FresnelZoneRadius3.Location = new System.Drawing.Point(193, 117);
			this.m_FresnelZoneRadius3.Maximum = new decimal(new int[] {
																		  100,
																		  0,
																		  0,
																		  65536});
			this.m_FresnelZoneRadius3.Minimum = new decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  131072});
			this.m_FresnelZoneRadius3.Name = "m_FresnelZoneRadius3";
			this.m_FresnelZoneRadius3.Size = new System.Drawing.Size(81, 20);
			this.m_FresnelZoneRadius3.TabIndex = 12;
			this.m_FresnelZoneRadius3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_FresnelZoneRadius3.Value = new decimal(new int[] {
																		1,
																		0,
																		0,
																		131072});
			// 
			// m_cbShowFresnelZoneRadius3
			// 
			this.m_cbShowFresnelZoneRadius3.AutoSize = true;
			this.m_cbShowFresnelZoneRadius3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cbShowFresnelZoneRadius3.Location = new System.Drawing.Point(7, 118);
			this.m_cbShowFresnelZoneRadius3.Name = "m_cbShowFresnelZoneRadius3";
			this.m_cbShowFresnelZoneRadius3.Size = new System.Drawing.Size(59, 17);
			this.m_cbShowFresnelZoneRadius3.TabIndex = 11;
			this.m_cbShowFresnelZoneRadius3.Text = "Show?";
			this.m_cbShowFresnelZoneRadius3.UseVisualStyleBackColor = true;
			this.m_cbShowFresnelZoneRadius3.CheckedChanged += new System.EventHandler(this.ShowCB_CheckedChanged);
			// 
			// m_FresnelZoneRadius2
			// 
			this.m_FresnelZoneRadius2.DecimalPlaces = 2;
			this.m_FresnelZoneRadius2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_FresnelZoneRadius2.Increment = new decimal(new int[] {
																			1,
																			0,
																			0,
																			65536});
			this.m_FresnelZoneRadius2.Location = new System.Drawing.Point(193, 94);
			this.m_FresnelZoneRadius2.Maximum = new decimal(new int[] {
																		  100,
																		  0,
																		  0,
																		  65536});
			this.m_FresnelZoneRadius2.Minimum = new decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  131072});
			this.m_FresnelZoneRadius2.Name = "m_FresnelZoneRadius2";
			this.m_FresnelZoneRadius2.Size = new System.Drawing.Size(81, 20);
			this.m_FresnelZoneRadius2.TabIndex = 10;
			this.m_FresnelZoneRadius2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_FresnelZoneRadius2.Value = new decimal(new int[] {
																		1,
																		0,
																		0,
																		131072});
			// 
			// m_cbShowFresnelZoneRadius2
			// 
			this.m_cbShowFresnelZoneRadius2.AutoSize = true;
			this.m_cbShowFresnelZoneRadius2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cbShowFresnelZoneRadius2.Location = new System.Drawing.Point(7, 95);
			this.m_cbShowFresnelZoneRadius2.Name = "m_cbShowFresnelZoneRadius2";
			this.m_cbShowFresnelZoneRadius2.Size = new System.Drawing.Size(62, 17);
			this.m_cbShowFresnelZoneRadius2.TabIndex = 9;
			this.m_cbShowFresnelZoneRadius2.Text = "Show ?";
			this.m_cbShowFresnelZoneRadius2.UseVisualStyleBackColor = true;
			this.m_cbShowFresnelZoneRadius2.CheckedChanged += new System.EventHandler(this.ShowCB_CheckedChanged);
			// 
			// m_FresnelZoneRadius1
			// 
			this.m_FresnelZoneRadius1.DecimalPlaces = 2;
			this.m_FresnelZoneRadius1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_FresnelZoneRadius1.Increment = new decimal(new int[] {
																			1,
																			0,
																			0,
																			65536});
			this.m_FresnelZoneRadius1.Location = new System.Drawing.Point(193, 71);
			this.m_FresnelZoneRadius1.Maximum = new decimal(new int[] {
																		  100,
																		  0,
																		  0,
																		  65536});
			this.m_FresnelZoneRadius1.Minimum = new decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  131072});
			this.m_FresnelZoneRadius1.Name = "m_FresnelZoneRadius1";
			this.m_FresnelZoneRadius1.Size = new System.Drawing.Size(81, 20);
			this.m_FresnelZoneRadius1.TabIndex = 8;
			this.m_FresnelZoneRadius1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_FresnelZoneRadius1.Value = new decimal(new int[] {
																		1,
																		0,
																		0,
																		131072});
			// 
			// m_cbShowFresnelZoneRadius1
			// 
			this.m_cbShowFresnelZoneRadius1.AutoSize = true;
			this.m_cbShowFresnelZoneRadius1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cbShowFresnelZoneRadius1.Location = new System.Drawing.Point(6, 72);
			this.m_cbShowFresnelZoneRadius1.Name = "m_cbShowFresnelZoneRadius1";
			this.m_cbShowFresnelZoneRadius1.Size = new System.Drawing.Size(62, 17);
			this.m_cbShowFresnelZoneRadius1.TabIndex = 0;
			this.m_cbShowFresnelZoneRadius1.Text = "Show ?";
			this.m_cbShowFresnelZoneRadius1.UseVisualStyleBackColor = true;
			this.m_cbShowFresnelZoneRadius1.CheckedChanged += new System.EventHandler(this.ShowCB_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.m_cbShowSignalPath);
			this.groupBox2.Controls.Add(this.m_lsSignalPath);
			this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox2.Location = new System.Drawing.Point(6, 19);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(351, 98);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Signal Path:";
			// 
			// m_cbShowSignalPath
			// 
			this.m_cbShowSignalPath.AutoSize = true;
			this.m_cbShowSignalPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cbShowSignalPath.Location = new System.Drawing.Point(6, 19);
			this.m_cbShowSignalPath.Name = "m_cbShowSignalPath";
			this.m_cbShowSignalPath.Size = new System.Drawing.Size(113, 17);
			this.m_cbShowSignalPath.TabIndex = 0;
			this.m_cbShowSignalPath.Text = "Show signal path?";
			this.m_cbShowSignalPath.UseVisualStyleBackColor = true;
			this.m_cbShowSignalPath.CheckedChanged += new System.EventHandler(this.ShowCB_CheckedChanged);
			// 
			// m_lsSignalPath
			// 
			this.m_lsSignalPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lsSignalPath.Location = new System.Drawing.Point(7, 42);
			this.m_lsSignalPath.Name = "m_lsSignalPath";
			this.m_lsSignalPath.Size = new System.Drawing.Size(338, 50);
			this.m_lsSignalPath.TabIndex = 0;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.m_btnNoLandUseColor);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.m_fsBuildingProfiles);
			this.groupBox3.Controls.Add(this.m_fsLandUse);
			this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox3.Location = new System.Drawing.Point(12, 436);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(753, 114);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Fill Styles:";
			// 
			// m_btnNoLandUseColor
			// 
			this.m_btnNoLandUseColor.BackColor = System.Drawing.SystemColors.Control;
			this.m_btnNoLandUseColor.Location = new System.Drawing.Point(230, 34);
			this.m_btnNoLandUseColor.Name = "m_btnNoLandUseColor";
			this.m_btnNoLandUseColor.Size = new System.Drawing.Size(126, 23);
			this.m_btnNoLandUseColor.TabIndex = 4;
			this.m_btnNoLandUseColor.UseVisualStyleBackColor = false;
			this.m_btnNoLandUseColor.Click += new System.EventHandler(this.m_btnNoLandUseColor_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(151, 39);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(73, 13);
			this.label5.TabIndex = 3;
			this.label5.Text = "No Land Use:";
			// 
			// m_fsBuildingProfiles
			// 
			this.m_fsBuildingProfiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_fsBuildingProfiles.Location = new System.Drawing.Point(396, 15);
			this.m_fsBuildingProfiles.Name = "m_fsBuildingProfiles";
			this.m_fsBuildingProfiles.SetColorsCallback = null;
			this.m_fsBuildingProfiles.ShowData = false;
			this.m_fsBuildingProfiles.ShowDataText = "Show building profiles?";
			this.m_fsBuildingProfiles.Size = new System.Drawing.Size(351, 93);
			this.m_fsBuildingProfiles.TabIndex = 1;
			this.m_fsBuildingProfiles.Title = "Building Profiles:";
			// 
			// m_fsLandUse
			// 
			this.m_fsLandUse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_fsLandUse.Location = new System.Drawing.Point(12, 15);
			this.m_fsLandUse.Name = "m_fsLandUse";
			this.m_fsLandUse.SetColorsCallback = null;
			this.m_fsLandUse.ShowData = false;
			this.m_fsLandUse.ShowDataText = "Show land use data?";
			this.m_fsLandUse.Size = new System.Drawing.Size(351, 93);
			this.m_fsLandUse.TabIndex = 0;
			this.m_fsLandUse.Title = "Land Use (Clutter)";
			// 
			// m_btnSetLabels
			// 
			this.m_btnSetLabels.Location = new System.Drawing.Point(91, 568);
			this.m_btnSetLabels.Name = "m_btnSetLabels";
			this.m_btnSetLabels.Size = new System.Drawing.Size(140, 23);
			this.m_btnSetLabels.TabIndex = 3;
			this.m_btnSetLabels.Text = "Set Link Study Labels...";
			this.m_btnSetLabels.UseVisualStyleBackColor = true;
			this.m_btnSetLabels.Click += new System.EventHandler(this.m_btnSetLabels_Click);
			// 
			// m_btnSetGridFont
			// 
			this.m_btnSetGridFont.Location = new System.Drawing.Point(318, 568);
			this.m_btnSetGridFont.Name = "m_btnSetGridFont";
			this.m_btnSetGridFont.Size = new System.Drawing.Size(140, 23);
			this.m_btnSetGridFont.TabIndex = 4;
			this.m_btnSetGridFont.Text = "Set Grid and Axis Font...";
			this.m_btnSetGridFont.UseVisualStyleBackColor = true;
			this.m_btnSetGridFont.Click += new System.EventHandler(this.m_btnSetGridFont_Click);
			// 
			// m_btnSetPrintFont
			// 
			this.m_btnSetPrintFont.Location = new System.Drawing.Point(545, 568);
			this.m_btnSetPrintFont.Name = "m_btnSetPrintFont";
			this.m_btnSetPrintFont.Size = new System.Drawing.Size(140, 23);
			this.m_btnSetPrintFont.TabIndex = 5;
			this.m_btnSetPrintFont.Text = "Set Print Font...";
			this.m_btnSetPrintFont.UseVisualStyleBackColor = true;
			this.m_btnSetPrintFont.Click += new System.EventHandler(this.m_btnSetPrintFont_Click);
			// 
			// m_FontDlg
			// 
			this.m_FontDlg.ShowColor = true;
			// 
			// m_btnOK
			// 
			this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOK.Location = new System.Drawing.Point(181, 607);
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.Size = new System.Drawing.Size(75, 23);
			this.m_btnOK.TabIndex = 6;
			this.m_btnOK.Text = "&OK";
			this.m_btnOK.UseVisualStyleBackColor = true;
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Location = new System.Drawing.Point(351, 607);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 7;
			this.m_btnCancel.Text = "&Cancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			// 
			// m_btnHelp
			// 
			this.m_btnHelp.Location = new System.Drawing.Point(521, 607);
			this.m_btnHelp.Name = "m_btnHelp";
			this.m_btnHelp.Size = new System.Drawing.Size(75, 23);
			this.m_btnHelp.TabIndex = 8;
			this.m_btnHelp.Text = "&Help";
			this.m_btnHelp.UseVisualStyleBackColor = true;
			this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
			// 
			// LinkStudyPrefs
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(777, 636);
			this.Controls.Add(this.m_btnHelp);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_btnSetPrintFont);
			this.Controls.Add(this.m_btnSetGridFont);
			this.Controls.Add(this.m_btnSetLabels);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "LinkStudyPrefs";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Link Study Preferences";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_VerticalScale)).EndInit();
			this.groupBox8.ResumeLayout(false);
			this.groupBox8.PerformLayout();
			this.groupBoxEarthProfile.ResumeLayout(false);
			this.groupBoxEarthProfile.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_nudWidthEarthProfileDisplay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_KFactor3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_KFactor2)).EndInit();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_nudWidthFresnelZone)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_FresnelZoneRadius3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_FresnelZoneRadius2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_FresnelZoneRadius1)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
