using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    using global::BraleVio;

    /// <summary>
    /// The area study layer's export to Vertical Mapper: the option is bought apart, and without it
    /// the dialog says so and closes, having read the layer the frame passed.
    /// </summary>
    public class ExportMxxToVerticalMapperTests
    {
        [Fact]
        public void WithoutTheOptionTheExportIsRefusedAndTheLayerStillRead()
        {
            var messages = new List<string>();
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                        form.Close();
                        return;
                    }
                }
            };
            closer.Start();
            var dlg = new ExportMxxToVerticalMapperDialog("<AreaStudyLayer projectName='p' mxxFileName='a.mxx' outputFileName=' b.grc '>"
                + "<ColorMap size='1'><ColorMapEntry val='-90' r='255' g='0' b='0'/></ColorMap></AreaStudyLayer>");
            closer.Stop();

            Assert.False(dlg.VMDllsExist);
            Assert.Equal(new[] { "Optional support for Vertical Mapper Export does not exist.\nTo use this option you must purchase it from ALLATIA." }, messages);
            Assert.Equal("a.mxx", dlg.SourceFile);
            Assert.Equal("b.grc", dlg.DestinationFile);
        }
    }
}
