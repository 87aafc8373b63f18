using System.Threading;
using System.Windows.Forms;

namespace allatia.mxxViewer
{
/// <summary>
/// Starts the mxx viewer window on a thread of its own (Windows Forms needs a single-threaded
/// apartment) and returns when it closes.
/// </summary>
public static class MxxViewerLauncher
  {
  public static int Run()
    {
    Thread t = new Thread(() =>
      {
      Application.EnableVisualStyles();
      Application.Run(new MxxViewerForm());
      });
    t.SetApartmentState(ApartmentState.STA);
    t.Start();
    t.Join();
    return 0;
    }
  }
}
