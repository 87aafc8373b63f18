/*
 * Exposes static entry points that return strings. They cover loading study definitions, opening a
 * study selector dialog and exporting map layers, and each reports a caught exception as the
 * string "error". Setup runs in order: MxxAssistantRequireAsdFilePath initializes AreaStudyDefs
 * from a file, MxxAssistantSetHybridDir then works on the object returned by getInstance, and
 * MxxAssistantAsdViewer opens the selector with the KML export source. Each layer method passes
 * its message unchanged to ExportMapLayer.Export with one MapLayerType and returns that call's
 * result as is. Setup failures are written to standard error, while layer failures are written to
 * standard output.
 */
using System;
using allatia.kml;
using allatia.projectUtils;
using System.Windows.Forms;
using allatia.areaStudy;
using allatia.areaStudy.selector;
namespace BraleVio
{
    /// <summary>
    /// Every export entry point answers with a string instead of throwing, so a caller gets "error"
    /// rather than an exception.
    /// </summary>
    public static class KmlExport
    {

        /// <summary>
        /// Switches the process to invariant culture so numbers written to KML use a dot decimal
        /// separator regardless of the user's locale.
        /// </summary>
        public static void ActivateInvariantCulture()
        {
            // Delegates to the shared Culture helper, so it should run before the layer exports
            // below if their numbers must use the invariant format.
            Culture.ActivateInvariantCulture();
        }

        /// <summary>
        /// Loads study definitions from the given file; this must succeed before the hybrid
        /// directory or the viewer can use the definitions instance.
        /// </summary>
        public static string MxxAssistantRequireAsdFilePath(string asdFilePath)
        {
            try
            {
                // If initialization throws, the "ok" return is skipped and control falls through
                // to the "error" return below.
                AreaStudyDefs.initialize(asdFilePath);
                return "ok";
            }
            catch (Exception x)
            {
                // The full exception text, including its stack trace, goes to standard error; the
                // caller only ever receives the fixed word.
                Console.Error.WriteLine(x.ToString());
            }

            return "error";
        }

        /// <summary>
        /// Relies on the instance set up by MxxAssistantRequireAsdFilePath; failures, including a
        /// missing instance, are reported as "error".
        /// </summary>
        public static string MxxAssistantSetHybridDir(string hybridDir)
        {
            try
            {
                AreaStudyDefs defs = AreaStudyDefs.getInstance();
                // Acts on the object from getInstance, which the previous setup call is expected
                // to have initialized from the definitions file.
                defs.requireAsdAnnexInHybridDir(hybridDir);
                return "ok";
            }
            catch (Exception x)
            {
                Console.Error.WriteLine(x.ToString());
            }

            return "error";
        }

        /// <summary>
        /// Blocks until the selector dialog closes. Unlike the other entry points, a failure here
        /// is also shown to the user, because this call already runs interactive UI.
        /// </summary>
        public static string MxxAssistantAsdViewer()
        {
            try
            {
                // Source.SRC_KMLEXPORT tells the selector which caller opened it.
                AsdSelector asdSelector = new AsdSelector(Source.SRC_KMLEXPORT);
                // ShowDialog is modal and its result is ignored, so "ok" means only that the
                // dialog closed without an exception, not that a study was chosen.
                asdSelector.ShowDialog();

                return "ok";
            }
            catch (Exception x)
            {
                Console.Error.WriteLine(x.ToString());
                // The message box is titled with the class name, KmlExport, and shows the whole
                // exception text.
                MessageBox.Show(x.ToString(), typeof(KmlExport).Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return "error";
        }


        // -------------------------------------------------------

        public static string mxx(String msg)
        {
            try
            {
                // Export's own string is passed straight back; only an exception replaces it with
                // "error".
                return ExportMapLayer.Export(MapLayerType.LAYER_MXX, msg);
            }
            catch (Exception x)
            {
                // Unlike the setup methods, layer failures are written to standard output rather
                // than standard error.
                Console.WriteLine(x.ToString());
            }

            return "error";
        }

        public static string customerTerminalMapLayer(string msg)
        {
            try
            {
                // LAYER_CT selects the customer terminal layer; msg is neither checked nor changed
                // before it is passed on.
                return ExportMapLayer.Export(MapLayerType.LAYER_CT, msg);
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }

            return "error";
        }

        public static string linksMapLayer(string msg)
        {
            try
            {
                return ExportMapLayer.Export(MapLayerType.LAYER_LINKS, msg); ;
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }

            return "error";
        }

        public static string linksFresnel(string msg)
        {
            try
            {
                // Fresnel data has its own layer type, separate from the links layer above, so the
                // two are exported by separate calls.
                return ExportMapLayer.Export(MapLayerType.LAYER_FRESNEL, msg); ;
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }

            return "error";
        }
        public static string txSitesMapLayer(string msg)
        {
            try
            {
                return ExportMapLayer.Export(MapLayerType.LAYER_TXSITES, msg);
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }

            return "error";
        }

        public static string meshLinkMapLayer(string msg)
        {
            try
            {
                return ExportMapLayer.Export(MapLayerType.LAYER_MESH_LINK, msg);
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }

            return "error";
        }

        public static string meshRouteMapLayer(string msg)
        {
            try
            {
                // Mesh routes use a type distinct from mesh links, so each can be exported on its
                // own.
                return ExportMapLayer.Export(MapLayerType.LAYER_MESH_ROUTE, msg);
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }

            return "error";
        }

        public static string routeStudyMapLayer(string msg)
        {
            try
            {
                return ExportMapLayer.Export(MapLayerType.LAYER_ROUTE_STUDY, msg);
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }

            return "error";
        }

        public static string multipointStudyMapLayer(string msg)
        {
            try
            {
                return ExportMapLayer.Export(MapLayerType.LAYER_MULTIPOINT_STUDY, msg);
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }

            return "error";
        }

        public static string geographicContourMapLayer(string msg)
        {
            try
            {
                return ExportMapLayer.Export(MapLayerType.LAYER_GEOGRAPHIC_CONTOUR, msg);
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }

            return "error";
        }

        public static string AdvancedMeshMetersMapLayer(String msg)
        {
            try
            {
                // The advanced mesh layers have their own types, distinct from the plain mesh link
                // and mesh route layers.
                return ExportMapLayer.Export(MapLayerType.LAYER_ADVANCED_MESH_METER, msg);
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }

            return "error";
        }

        public static string AdvancedMeshLinkMapLayer(String msg)
        {
            try
            {
                return ExportMapLayer.Export(MapLayerType.LAYER_ADVANCED_MESH_LINK, msg);
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }

            return "error";
        }

        public static string CTHubLinkMapLayer(String msg)
        {
            try
            {
                return ExportMapLayer.Export(MapLayerType.LAYER_CT_HUB_LINK, msg);
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }

            return "error";
        }


        /// <summary>
        /// Same pattern as the other layers, for towers.
        /// </summary>
        public static string towerMapLayer(String msg)
        {
            try
            {
                // Tower export goes through the same catch-and-report path as the other layers.
                return ExportMapLayer.Export(MapLayerType.LAYER_TOWER, msg);
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }

            // Reached only when Export threw; if Export returns null, that null is passed to the
            // caller rather than "error".
            return "error";
        }
    }
}
