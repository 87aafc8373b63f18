using System.Windows.Forms;

namespace allatia.errorManagement
{
    /// <summary>Error reports shown to the user.</summary>
    public static class Message
    {
        public static void Error(string title, string text)
        {
            MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
