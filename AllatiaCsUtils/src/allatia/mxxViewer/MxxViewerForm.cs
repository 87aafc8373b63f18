using System;
using System.Drawing;
using System.Windows.Forms;
using allatia.mxxData;
using allatia.mxxHeader;

namespace allatia.mxxViewer
{
/// <summary>
/// Shows an mxx file: its grid, each cell coloured by its first value from blue (lowest) to red
/// (highest), north up, white where there is no result, and its header.
/// </summary>
public class MxxViewerForm : Form
  {
  readonly PictureBox picture = new PictureBox();
  readonly TextBox headerText = new TextBox();

  public MxxViewerForm()
    {
    Text = "Mxx Viewer";
    ClientSize = new Size(820, 520);
    Button open = new Button();
    open.Text = "Open...";
    open.Location = new Point(8, 8);
    open.Click += (s, e) => openFile();
    picture.Location = new Point(8, 40);
    picture.Size = new Size(480, 470);
    picture.SizeMode = PictureBoxSizeMode.CenterImage;
    picture.BorderStyle = BorderStyle.FixedSingle;
    headerText.Location = new Point(496, 40);
    headerText.Size = new Size(316, 470);
    headerText.Multiline = true;
    headerText.ReadOnly = true;
    headerText.ScrollBars = ScrollBars.Vertical;
    Controls.AddRange(new Control[] { open, picture, headerText });
    }

  void openFile()
    {
    using (OpenFileDialog dlg = new OpenFileDialog())
      {
      dlg.Filter = "mxx files (*.mxx)|*.mxx|All files (*.*)|*.*";
      if (dlg.ShowDialog(this) != DialogResult.OK)
        {
        return;
        }
      try
        {
        show(new MxxHeader(dlg.FileName));
        }
      catch (Exception e)
        {
        MessageBox.Show(this, e.Message, "Mxx Viewer", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

  void show(MxxHeader header)
    {
    MxxValueDecodedOut[] cells = header.getMxxValueDecodedOutGrid();
    double min = double.MaxValue;
    double max = double.MinValue;
    foreach (MxxValueDecodedOut c in cells)
      {
      if (c != null && !double.IsNaN(c.v1))
        {
        min = Math.Min(min, c.v1);
        max = Math.Max(max, c.v1);
        }
      }
    int px = Math.Max(1, Math.Min(picture.Width / header.NumInRow, picture.Height / header.NumOfRows));
    Bitmap bmp = new Bitmap(header.NumInRow * px, header.NumOfRows * px);
    using (Graphics g = Graphics.FromImage(bmp))
      {
      g.Clear(Color.White);
      for (int r = 0; r < header.NumOfRows; r++)
        {
        for (int c = 0; c < header.NumInRow; c++)
          {
          MxxValueDecodedOut v = cells[r * header.NumInRow + c];
          if (v != null && !double.IsNaN(v.v1))
            {
            double f = max > min ? (v.v1 - min) / (max - min) : 1;
            using (Brush b = new SolidBrush(Color.FromArgb((int)(255 * f), 0, (int)(255 * (1 - f)))))
              {
              g.FillRectangle(b, c * px, (header.NumOfRows - 1 - r) * px, px, px);
              }
            }
          }
        }
      }
    picture.Image = bmp;
    headerText.Text = header.ToString() + "Values: " + min + " (blue) to " + max + " (red)";
    }
  }
}
