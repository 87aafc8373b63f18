/*
 * Lets the user pick one of four server selection criteria, identified by IDs 0 to 3. The
 * ID-taking constructor checks the matching radio button, and SelectedID reads the choice back. An
 * unknown ID, or no checked button, falls back to 0, the strongest RX power option.
 */
using ALLATIA.Util.Help;
using System;
using System.Windows.Forms;

namespace BraleVio.Studies
{
  public partial class ServerSelectionCriteriaDlg : Form
  {
    /// <summary>
    /// Checks the buttons in ID order and returns the first one checked.
    /// </summary>
    public int SelectedID
    {
      get
      {
        if (_rbRXStrongestPower.Checked)
        {
          return 0;
        }
        else if (_rbStrongestFieldStrength.Checked)
        {
          return 1;
        }
        else if (_rbLowestPathloss.Checked)
        {
          return 2;
        }
        else if (_rbNearestSignal.Checked)
        {
          return 3;
        }
        else
          return 0;
      }
    }

    public ServerSelectionCriteriaDlg()
    {
      InitializeComponent();

      ALLATIA.WinUtil.HWNDForCSharpDlg.LocateDlgOverParent(this);
    }

    /// <summary>
    /// IDs outside 0 to 3 check the strongest RX power button, matching the SelectedID fallback.
    /// </summary>
    public ServerSelectionCriteriaDlg(int selectedID)
    {
      InitializeComponent();

      ALLATIA.WinUtil.HWNDForCSharpDlg.LocateDlgOverParent(this);

      if (selectedID == 0)
      {
        _rbRXStrongestPower.Checked = true;
      }
      else if (selectedID == 1)
      {
        _rbStrongestFieldStrength.Checked = true;
      }
      else if (selectedID == 2)
      {
        _rbLowestPathloss.Checked = true;
      }
      else if (selectedID == 3)
      {
        _rbNearestSignal.Checked = true;
      }
      else
        _rbRXStrongestPower.Checked = true;
    }

    private void _btnHelp_Click(object sender, EventArgs e)
    {
      CSharpHelpEngine.openHelpContents("ServerSelectionCriteriaDlg");
    }
  }
}
