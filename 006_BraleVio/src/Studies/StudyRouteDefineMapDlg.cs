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
              // Never returns NONE: with neither button checked, as on a fresh dialog, this
              // reports LINE_GROUPS.
              if (m_rbLine.Checked) return RouteStudyFromMapType.LINE_SEGMENT;
              return RouteStudyFromMapType.LINE_GROUPS;
          }
      }
      public StudyRouteDefineMapDlg()
      {
         InitializeComponent();
      }

      public enum RouteStudyFromMapType { NONE = 0, LINE_SEGMENT = 1, LINE_GROUPS = 2 };                                    
   }                                                                                   
}
