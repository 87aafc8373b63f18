/*
 * Dialog that lets the user choose how a route study is defined from the map; Type reads the two
 * radio buttons each time it is asked.
 */
using System;
using System.Windows.Forms;
#region ALLATIA_NameSpaces
using ALLATIA.WinUtil;
#endregion

namespace BraleVio.Studies
{
   public partial class StudyRouteDefineMapDlg : Form
   {
      public RouteStudyFromMapType Type
      {
          get
          {
              // Returns NONE when neither button is checked, as on a fresh dialog.
              if (m_rbLine.Checked) return RouteStudyFromMapType.LINE_SEGMENT;
              // If both buttons were checked, the line-segment test above runs first and wins.
              if (m_rbLineGroups.Checked) return RouteStudyFromMapType.LINE_GROUPS;
              return RouteStudyFromMapType.NONE;
          }
      }
      public StudyRouteDefineMapDlg()
      {
         InitializeComponent();
      }

      /// <summary>
      /// NONE is 0, so it is also the enum's default value.
      /// </summary>
      public enum RouteStudyFromMapType { NONE = 0, LINE_SEGMENT = 1, LINE_GROUPS = 2 };                                    
   }                                                                                   
}
