using System.Windows.Forms;
using ALLATIA.Core.Link;
using SyleRa.Grid_Stuff;

namespace BraleVio.RF_Systems.Links
{
    /// <summary>
    /// Two-column grid of the link details dialog: column 0 is the First end, column 1 the Second.
    /// The coordinate and elevation rows sit at the indices of LinkDetailsDlg.RowType.
    /// </summary>
    public class LinkDataGrid : CoordDataGrid
    {
        public LinkDataGrid()
            : base(7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 3, 4)
        {
        }

        /// <summary>
        /// A site ID must not be empty, must differ from the other end's ID, and the link ID it
        /// makes must not belong to another link of the list. The cell is checked with the text
        /// being edited; on failure a message is shown and false returned.
        /// </summary>
        public bool ValidateIDs(DataGridViewCell theCell, LinkInfo curLinkInfo, LinkInfoList linkInfoList)
        {
            if (theCell == null || theCell.RowIndex != 0) return true;

            object edited = theCell.IsInEditMode ? theCell.EditedFormattedValue : theCell.Value;
            string id = (edited == null) ? "" : edited.ToString().Trim();
            object other = Rows[0].Cells[1 - theCell.ColumnIndex].Value;
            string otherID = (other == null) ? "" : other.ToString().Trim();

            string msg = "";
            if (id.Length == 0)
                msg = "A site ID must not be empty.";
            else if (id == otherID)
                msg = "Both ends of a link must have different site IDs.";
            else
            {
                string linkID = (theCell.ColumnIndex == 0) ? id + "-" + otherID : otherID + "-" + id;
                foreach (LinkInfo linkInfo in linkInfoList)
                {
                    if (linkInfo != curLinkInfo && linkInfo.GetLinkID() == linkID)
                    {
                        msg = "The link " + linkID + " already exists.";
                        break;
                    }
                }
            }

            if (msg.Length == 0) return true;
            MessageBox.Show(msg, "Invalid Site ID");
            return false;
        }
    }
}
