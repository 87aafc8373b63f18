using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace allatia.areaStudy.selector
{
/// <summary>Who opens the selector.</summary>
public enum Source
  {
  SRC_KMLEXPORT
  }

/// <summary>
/// Lists the loaded area study definitions and shows the one selected.
/// </summary>
public class AsdSelector : Form
  {
  readonly ListBox list = new ListBox();
  readonly TextBox details = new TextBox();

  public AsdSelector(Source source)
    {
    Text = "Area Study Definitions (" + source + ")";
    ClientSize = new Size(640, 360);
    list.Dock = DockStyle.Left;
    list.Width = 300;
    list.Items.AddRange(AreaStudyDefs.getInstance().Defs.ToArray());
    list.SelectedIndexChanged += (s, e) =>
      details.Text = ((AreaStudyDef)list.SelectedItem).ToString("");
    details.Dock = DockStyle.Fill;
    details.Multiline = true;
    details.ReadOnly = true;
    Controls.Add(details);
    Controls.Add(list);
    }
  }
}
