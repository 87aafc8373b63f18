using System.Windows.Forms;

namespace AMeshModel
{
    /// <summary>
    /// A small picture showing whether a step is complete, needs attention or failed.
    /// </summary>
    public class StatusIcon : PictureBox
    {
        public enum StatusIconType { Complete_OK, Warning, Error }

        StatusIconType status = StatusIconType.Warning;

        public StatusIcon()
        {
            SizeMode = PictureBoxSizeMode.Zoom;
            Image = Properties.Resources.Annotate_Warning;
        }

        public StatusIconType Status
        {
            get { return status; }
            set
            {
                status = value;
                switch (status)
                {
                    case StatusIconType.Complete_OK: Image = Properties.Resources.Annotate_Default; break;
                    case StatusIconType.Error: Image = Properties.Resources.Annotate_Error; break;
                    default: Image = Properties.Resources.Annotate_Warning; break;
                }
            }
        }
    }
}
