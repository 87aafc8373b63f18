using System;
using System.Reflection;
using System.Windows.Forms;
using AMeshModel;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// The mesh planner's propagation settings: the custom Hata model and the "Propagation Model
    /// Details" window.
    /// </summary>
    public class MeshPropagationTests
    {
        const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// A copy (as the Custom Hata dialog edits) has coefficients of its own: editing one model
        /// leaves the other's unchanged.
        /// </summary>
        [Fact]
        public void CopiedHataKeepsItsOwnCoefficients()
        {
            var original = new CustomHata();
            var copy = new CustomHata(original);
            copy.coeff[6] = 10;
            original.coeff[1] = 70;
            Assert.Equal(0, original.coeff[6]);
            Assert.Equal(69.55, copy.coeff[1]);
        }

        /// <summary>
        /// A lookup spacing above 1000 m, as the external model's control stores it (up to 10000),
        /// opens in the window and is kept by OK with Hata.
        /// </summary>
        [Fact]
        public void WindowOpensOnASpacingAbove1000()
        {
            var saved = new Propagation { Pass_thru_spacing = 2500 };
            var form = new PropagationForm(saved);
            // the stub engine has no external models: its message box is answered
            Timer ok = new Timer { Interval = 100 };
            ok.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "MessageBoxForm") { f.Close(); break; }
            };
            ok.Start();
            try
            {
                typeof(PropagationForm).GetMethod("Propagation_Load", bf).Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal(2500m, ((NumericUpDown)typeof(PropagationForm).GetField("num_spacing", bf).GetValue(form)).Value);
                typeof(PropagationForm).GetMethod("ok_but_Click", bf).Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal(2500, form.propagate.Pass_thru_spacing);
            }
            finally
            {
                ok.Stop();
                form.Dispose();
            }
        }
    }
}
