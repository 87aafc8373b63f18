using System;
using System.Drawing;
using System.Windows.Forms;

namespace ALLATIA.WinUtil
{
    /// <summary>
    /// A caption, a file path box and a Browse button; FileChanged is raised when the path
    /// changes.
    /// </summary>
    public class BrowseFilesControl : UserControl
    {
        public delegate void FileChangedEventHandler(object sender, EventArgs e);

        public static string BnaFilter = "BNA files (*.bna)|*.bna|All files (*.*)|*.*";

        public event FileChangedEventHandler FileChanged;

        private readonly Label m_Label = new Label();
        private readonly TextBox m_TbPath = new TextBox();
        private readonly Button m_BtnBrowse = new Button();

        public string Filter { get; set; } = "All files (*.*)|*.*";
        public string InitialDirectory { get; set; } = "";

        public BrowseFilesControl()
        {
            m_Label.AutoSize = true;
            m_Label.Location = new Point(0, 3);
            m_TbPath.Location = new Point(0, 22);
            m_TbPath.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            m_BtnBrowse.Text = "Browse...";
            m_BtnBrowse.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            Size = new Size(400, 49);
            m_TbPath.Width = Width - 85;
            m_BtnBrowse.Location = new Point(Width - 80, 20);
            m_TbPath.TextChanged += (sender, e) =>
            {
                if (FileChanged != null)
                    FileChanged(this, EventArgs.Empty);
            };
            m_BtnBrowse.Click += BtnBrowse_Click;
            Controls.Add(m_Label);
            Controls.Add(m_TbPath);
            Controls.Add(m_BtnBrowse);
        }

        public string FileLabel
        {
            get { return m_Label.Text; }
            set { m_Label.Text = value; }
        }

        public string FilePath
        {
            get { return m_TbPath.Text; }
            set { m_TbPath.Text = value; }
        }

        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = Filter;
                dlg.InitialDirectory = InitialDirectory;
                dlg.FileName = FilePath;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    FilePath = dlg.FileName;
            }
        }
    }
}
