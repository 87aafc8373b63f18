/*
 * A Windows Forms control that shows one of four text views of a study result in a text box.
 * UpdateResultsData stores the threshold text and three lists of lines from a result, then
 * UpdateTextOutput fills the box for the selected view. UpdateTextOutputType switches views and
 * redraws only on a change. Subclasses can override UpdateUnitsColumn to receive the units text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ALLATIA.Core.Query;
using SyleRa;

namespace BraleVio.Query
{
   public class StudyResultsCtl : UserControl
   {
      public enum TextOutputTypes { BASIC, CDF, CLUTTER, TERRAIN }

      public Dictionary<String, TxData> TxDataList { get; set; }
      public Dictionary<String, CPEData> CpeDataList { get; set; }

      /// <summary>
      /// Starts as BASIC, the enum's zero value, until UpdateTextOutputType sets it.
      /// </summary>
      protected TextOutputTypes _TextOutputType;

      private System.ComponentModel.IContainer components;

      protected String _ThresholdBasic = "";

      protected List<String> _CDFResults = new List<String>();
      protected List<String> _ClutterResultsText = new List<String>();
      protected List<String> _TerrainResultsText = new List<String>();

      protected TextBox _TextOutputBox = new TextBox();

      protected GridInfoData m_Details = new GridInfoData();

      public StudyResultsCtl()
      {
         InitializeComponent();
      }
 
      public void UpdateTextOutputType(TextOutputTypes outputType)
      {
         // Skips rebuilding the text when the selected view is already shown.
         if (_TextOutputType == outputType)
         {
            return;
         }

         _TextOutputType = outputType;
         
         UpdateTextOutput();
      }
      
      protected void UpdateTextOutput()
      {
         _TextOutputBox.Text = "";

         // The empty default means BASIC shows only the threshold string and the loop below adds
         // nothing.
         List<String> outputList = new List<String>();
         switch (_TextOutputType)
         {
            case TextOutputTypes.BASIC: _TextOutputBox.Text = _ThresholdBasic; break;
            case TextOutputTypes.CLUTTER: outputList = _ClutterResultsText; break;
            case TextOutputTypes.TERRAIN: outputList = _TerrainResultsText; break;
            case TextOutputTypes.CDF: outputList = _CDFResults; break;
         }

         foreach (String text in outputList)
         {
            // Strings are joined with no separator, so any line breaks must come from the result
            // lines.
            _TextOutputBox.Text += text;
         }

         _TextOutputBox.Update();
      }
      
      protected virtual void UpdateUnitsColumn(String units)
      {
      }
      
      public virtual void UpdateResultsData(Study.StudyResult studyResult, int kmap)
      {
         List<String> kmapInfoList = Study.Units(kmap);
         // Only the first entry of the units list is passed on; an empty list would throw here.
         UpdateUnitsColumn(kmapInfoList[0]);

         _ThresholdBasic = studyResult.Thresholds;
         // The result's lists are kept by reference, not copied.
         _CDFResults = studyResult.DistributionCDF;
         _ClutterResultsText = studyResult.ClutterText;
         _TerrainResultsText = studyResult.TerrainText;
         
         UpdateTextOutput();

         Update();
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         components = new System.ComponentModel.Container();
         AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      }
   }
}
