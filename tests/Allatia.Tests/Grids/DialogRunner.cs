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
        /// Runs a FrameHost command as S3 does, runs each step (one user action) after its own tick once the
        /// dialog T it opens is up, closes the message boxes, keeping their texts; returns what it printed.
        /// </summary>
        public static string RunCommand<T>(string[] args, List<string> messages, params Action<T>[] steps) where T : Form
        {
            int next = 0;
            bool running = false;
            // Only a form the command opens is its dialog (another test's window may still be open).
            List<Form> before = new List<Form>(Application.OpenForms.Cast());
            Timer closer = new Timer();
            closer.Interval = 100;
            closer.Tick += (s, e) =>
            {
                CloseMessageBoxes(messages);
                foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
                {
                    if (!running && next < steps.Length && form is T && form.Visible && !before.Contains(form))
                    {
                        running = true;
                        Action<T> step = steps[next++];
                        form.BeginInvoke(new Action(() =>
                        {
                            step((T)form);
                            running = false;
                        }));
                    }
                }
            };
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                closer.Start();
                Assembly.Load("FrameHost").EntryPoint.Invoke(null, new object[] { args });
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
