using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Allatia.Tests.Grids
{
    /// <summary>
    /// Shows a dialog modally, runs the steps once it is up and closes the message boxes it opens,
    /// keeping their texts.
    /// </summary>
    internal static class DialogRunner
    {
        public static DialogResult Run(Form dlg, Action steps, List<string> messages = null)
        {
            Timer closer = new Timer();
            closer.Interval = 100;
            closer.Tick += (s, e) => CloseMessageBoxes(messages);
            dlg.Shown += (s, e) => dlg.BeginInvoke(new Action(() =>
            {
                closer.Start();
                steps();
            }));
            DialogResult result = dlg.ShowDialog();
            closer.Stop();
            return result;
        }

        /// <summary>
        /// Runs a command of the frame's stand-in (stubs/FrameHost) as the frame's stand-in starts it, runs the steps on
        /// the dialog it shows once that is up and closes the message boxes it opens; returns what the command printed.
        /// </summary>
        public static string Command(Action<Form> steps, List<string> messages, params string[] args)
        {
            Form dlg = null;
            Timer closer = new Timer();
            closer.Interval = 100;
            closer.Tick += (s, e) =>
            {
                CloseMessageBoxes(messages);
                foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
                {
                    if (dlg == null && form.Visible && form.GetType().Name != "MessageBoxForm")
                    {
                        dlg = form;
                        dlg.BeginInvoke(new Action(() => steps(dlg)));
                    }
                }
            };
            System.Collections.IDictionary commands = (System.Collections.IDictionary)Type.GetType("FrameHost.FrameHost, FrameHost", true)
                .GetField("Commands", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            closer.Start();
            try
            {
                ((Delegate)commands[args[0]]).DynamicInvoke(new object[] { args });
            }
            finally
            {
                closer.Stop();
                Console.SetOut(console);
            }
            return output.ToString();
        }

        private static void CloseMessageBoxes(List<string> messages)
        {
            foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    if (messages != null)
                    {
                        // Mono's message box keeps its text in this field.
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        messages.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    }
                    form.Close();
                }
            }
        }

        private static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form form in forms)
            {
                yield return form;
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "allatia-grids-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
