/*
 * Edits one OtherInfo record: three address lines, site telephone, owner, tower number, and three
 * lists of file paths for notes, images and drawings. The constructor keeps the caller's object,
 * and OtherInfoDlg_Load copies its fields and detokenized file lists into the controls. The add
 * and delete buttons change only the list views until OK copies every control back into the same
 * object; Cancel writes nothing. Selecting in the image list drives the preview box, and
 * double-clicking any list opens the chosen file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace BraleVio.RF_Systems
{
    public partial class OtherInfoDlg : Form
    {
        /// <summary>
        /// The caller's record, changed in place only by _btnOK_Click, so the caller sees the edits
        /// through its own reference.
        /// </summary>
        private ALLATIA.Core.Tx.OtherInfo _OtherInfo;
        #region Initialize

        public OtherInfoDlg(ALLATIA.Core.Tx.OtherInfo otherInfo)
        {
            // Stored before the form is shown because OtherInfoDlg_Load reads it to fill the
            // controls.
            _OtherInfo = otherInfo;
            InitializeComponent();
        }

        private void OtherInfoDlg_Load(object sender, EventArgs e)
        {
            _tbAddress1.Text = _OtherInfo.AddressLine1;
            _tbAddress2.Text = _OtherInfo.AddressLine2;
            _tbAddress3.Text = _OtherInfo.AddressLine3;
            _tbTelephone.Text = _OtherInfo.Telephone;
            _tbOwner.Text = _OtherInfo.Owner;
            _tbNumber.Text = _OtherInfo.TowerNumber;
            // Each detokenized path becomes one list item, in the order returned.
            List<string> lstr = _OtherInfo.GetNotesDetokenized();
            foreach (string s in lstr)
            {
                _lvNoteNames.Items.Add(s);
            }
            lstr = _OtherInfo.GetPhotosDetokenized();
            foreach (string s in lstr)
            {
                _lvImageNames.Items.Add(s);
            }
            lstr = _OtherInfo.GetDrawingsDetokenized();
            foreach (string s in lstr)
            {
                _lvDrawingNames.Items.Add(s);
            }
        }

        #endregion

        #region Events

        private void _btnAddNote_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = ALLATIA.Util.DataPath.GetProjectDir();
            fileDialog.Filter = "Text File (*.txt)|*.txt|All Files (*.*)|*.*";
            DialogResult res = fileDialog.ShowDialog();
            // Cancelling the picker or getting an empty file name leaves the list unchanged; paths
            // already in the list are not checked, so the same file can be added twice.
            if (res != DialogResult.OK || fileDialog.FileName == "")
                return;
            _lvNoteNames.Items.Add(fileDialog.FileName);
        }

        private void _btnDeleteNote_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in _lvNoteNames.SelectedItems)
            {
                _lvNoteNames.Items.Remove(lvi);
            }
        }

        private void _lvNoteNames_DoubleClick(object sender, EventArgs e)
        {
            if (_lvNoteNames.SelectedItems.Count == 0)
                return;
            // Quotes inside the path are stripped and the whole path is wrapped in quotes so a
            // path with spaces reaches Notepad as one argument, e.g. C:\My Notes\a.txt becomes
            // "C:\My Notes\a.txt".
            Process proc = Process.Start("notepad.exe", "\"" + _lvNoteNames.SelectedItems[0].Text.Replace("\"", "") + "\"");
        }

        private void _btnAddImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = ALLATIA.Util.DataPath.GetProjectDir();
            fileDialog.Filter = "BMP File (*.bmp)|*.bmp|JPG File (*.jpg)|*.jpg|PNG File (*.png)|*.png|All Files (*.*)|*.*";
            DialogResult res = fileDialog.ShowDialog();
            if (res != DialogResult.OK || fileDialog.FileName == "")
                return;
            // The path is listed before the image is loaded, so a file that cannot be read as an
            // image still stays in the list and only the preview is cleared.
            _lvImageNames.Items.Add(fileDialog.FileName);
            Image img;
            try
            {
                img = Image.FromFile(fileDialog.FileName);
            }
            catch (Exception)
            {
                _pbxPreview.Image = null;
                return;
            }
            _pbxPreview.Image = img;
        }

        private void _lvImageNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection the preview is emptied; with several items selected, only the
            // first one is shown.
            if (_lvImageNames.SelectedItems.Count == 0)
            {
                _pbxPreview.Image = null;
                return;
            }
            string filename = _lvImageNames.SelectedItems[0].Text;
            Image img;
            try
            {
                img = Image.FromFile(filename);
            }
            catch (Exception)
            {
                _pbxPreview.Image = null;
                return;
            }
            _pbxPreview.Image = img;
        }

        private void _btnDeleteImage_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in _lvImageNames.SelectedItems)
            {
                _lvImageNames.Items.Remove(lvi);
            }
        }

        private void _lvImageNames_DoubleClick(object sender, EventArgs e)
        {
            if (_lvImageNames.SelectedItems.Count == 0)
                return;
            // The list text is passed to Process.Start unchanged, without the quoting used for
            // notes.
            Process proc = Process.Start(_lvImageNames.SelectedItems[0].Text);
        }

        private void _btnAddDrawing_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = ALLATIA.Util.DataPath.GetProjectDir();
            fileDialog.Filter = "Visio files (*.vsd)|*.vsd|All Files (*.*)|*.*";
            DialogResult res = fileDialog.ShowDialog();
            if (res != DialogResult.OK || fileDialog.FileName == "")
                return;
            _lvDrawingNames.Items.Add(fileDialog.FileName);
        }

         private void _btnDeleteDrawing_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in _lvDrawingNames.SelectedItems)
            {
                _lvDrawingNames.Items.Remove(lvi);
            }
        
        }

        private void _lvDrawingNames_DoubleClick(object sender, EventArgs e)
        {
            if (_lvDrawingNames.SelectedItems.Count == 0)
                return;
            Process proc = Process.Start(_lvDrawingNames.SelectedItems[0].Text);
        }

        /// <summary>
        /// Because _btnOK has DialogResult.OK, the form closes after this handler; text box values
        /// are copied as typed, empty strings included.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            _OtherInfo.AddressLine1 = _tbAddress1.Text;
            _OtherInfo.AddressLine2 = _tbAddress2.Text;
            _OtherInfo.AddressLine3 = _tbAddress3.Text;
            _OtherInfo.Telephone = _tbTelephone.Text;
            _OtherInfo.Owner = _tbOwner.Text;
            _OtherInfo.TowerNumber = _tbNumber.Text;
            // Each file list is rebuilt from its list view in display order and assigned as a new
            // list, replacing the stored one.
            List<string> lstr = new List<string>();
            _OtherInfo.NoteFile.Clear();
        
            foreach (ListViewItem lvi in _lvNoteNames.Items)
            {
                lstr.Add(lvi.Text);
            }
            _OtherInfo.NoteFile = lstr;
            lstr = new List<string>();
            _OtherInfo.PhotoFile.Clear();
            foreach (ListViewItem lvi in _lvImageNames.Items)
            {
                lstr.Add(lvi.Text);
            }
            _OtherInfo.PhotoFile = lstr;
            lstr = new List<string>();
            _OtherInfo.DrawingFile.Clear();
            foreach (ListViewItem lvi in _lvDrawingNames.Items)
            {
                lstr.Add(lvi.Text);
            }
            _OtherInfo.DrawingFile = lstr;
        }

        #endregion
    
    }
}
