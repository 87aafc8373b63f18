using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Allatia.Tests.Kernel
{
    /// <summary>The signal and utils kernels through the wrapper entry points, called the way the native frame calls them.</summary>
    public unsafe class KernelWrapperTests
    {
        /// <summary>A blank-padded native string buffer, as Fortran passes it.</summary>
        private static byte[] Ansi(string s)
        {
            return Encoding.ASCII.GetBytes(s + "   ");
        }

        [Fact]
        public void PathProfileAndFieldStrength_ThroughTheSignalWrapper()
        {
            allatia.projectUtils.NotifyAndLog.UseGUI = false;
            using (var data = new KernelData())
            {
                byte[] grid = Ansi(data.Grid("terrain.asc", 200, 20, 0.0, 44.9, 0.01, (r, c) => 10.0 * c)), blank = Ansi("");
                int t1 = 1, t0 = 0, nerr = -1, exc = -1;
                double margin = 1.5;
                fixed (byte* g = grid, b = blank)
                    Module1.ITF_NEW_INIT_TERRAIN_DB((sbyte*)g, grid.Length, (sbyte*)b, blank.Length, (sbyte*)b, blank.Length, (sbyte*)b, blank.Length, (sbyte*)b, blank.Length,
                        ref t1, ref t0, ref t0, ref t0, ref t0, ref margin, ref nerr, ref exc);
                Assert.Equal(0, nerr + exc);

                // ground cover all urban (code 2), whose class height is 20 m
                data.Grid("gc/clutter.asc", 20, 2, 0.0, 44.9, 0.1, (r, c) => 2);
                byte[] gc = Ansi(Path.Combine(data.Dir, "gc")), gcAttn = Ansi(data.Write("gcattn.dat", "version 4 ALLATIA land use attribute file\n1 1\n2, 'Urban', 20.0 , 0.0 , 1.0 , 1\n"
                    + "       100   \n2      10.0   \n2      1.0    \n"));
                int gcType = (int)allatia.groundCover.GcvrDBType.ALLATIA_ASC_DB;
                fixed (byte* g = gc, a = gcAttn)
                    Module1.ITF_NEW_INIT_GROUNDCOVER_DB(ref gcType, (sbyte*)g, gc.Length, (sbyte*)a, gcAttn.Length, ref nerr, ref exc);
                Assert.Equal(0, nerr + exc);

                double lat = 45.0, lon = 0.005, bear = 90, len = 10.25, dx = 1.0;
                int frac = 1, tern = 1, gcvr = 1, strt = 0, margins = 1, count = 0;
                Module1.ALLATIA_PATHPROFILE_NEW(&lat, &lon, &bear, &len, &dx, &frac, &tern, &gcvr, &strt, &margins, &count, &nerr, &exc);
                Assert.Equal(12, count);
                Assert.Equal(0, nerr + exc);

                int index = 11, kyTrn = 0, kel = 0, kgcvr = 0, kclut = -1, kyAtn = 0, idflx = 0, ktheta = 0, ppType = -1;
                double dxx = 0, trnHt = 0, bldHt = 0, mgn = 0;
                Module1.ALLATIA_PATHPROFILE_GET_ITEM(&index, &dxx, &kyTrn, &kel, &trnHt, &kgcvr, &kclut, &kyAtn, &bldHt, &mgn, &idflx, &ktheta, &ppType, &nerr, &exc);
                Assert.Equal(10.0, dxx);
                Assert.Equal(127.2, trnHt, 0);
                Assert.Equal(1.5, mgn);
                Assert.Equal(1, kyTrn);
                Assert.Equal(2, kgcvr);
                Assert.Equal(20, kclut);

                index = 13;
                Module1.ALLATIA_PATHPROFILE_GET_ITEM(&index, &dxx, &kyTrn, &kel, &trnHt, &kgcvr, &kclut, &kyAtn, &bldHt, &mgn, &idflx, &ktheta, &ppType, &nerr, &exc);
                Assert.Equal(1, nerr);
                Assert.Equal(1, exc);

                int model = (int)allatia.propBasics.PropModelType.PMT_FREE_SPACE_RMD, dstc = (int)allatia.propModel.DstcType.FS_FROM_ERP_AND_DISTANCE;
                int icrv = 0, env = 3, itur = 0, r6602 = 0;
                double freq = 100, haat = 30, erp = 0, fs = 0, dst = 1, delta = 0, rxHt = 1.5, sdc = 0, rcvrDb = 0;
                Module1.ALLATIA_PROPMODEL_DSTC(&model, &dstc, &freq, &icrv, &haat, &erp, &fs, &dst, &icrv, &delta, &env, &rxHt, &itur, &sdc, &rcvrDb, &r6602, &exc);
                Assert.Equal(0, exc);
                Assert.Equal(106.92, fs, 2);
            }
        }

        [Fact]
        public void UtilityEntries_ThroughTheUtilsWrapper()
        {
            allatia.projectUtils.NotifyAndLog.UseGUI = false;
            using (var data = new KernelData())
            {
                int ok = -1, exc = -1, nerr = -1;
                double lat = 39.0, lng = -98.0;
                Module1.CORE_CHECK_US_ONLY(ref lat, ref lng, ref ok, ref exc);
                Assert.Equal(1, ok);
                lat = 51.5; lng = -0.1;
                Module1.CORE_CHECK_US_ONLY(ref lat, ref lng, ref ok, ref exc);
                Assert.Equal(0, ok);

                var msi = new StringBuilder("NAME omni\nGAIN 2.15\nHORIZONTAL 360\n");
                for (int a = 0; a < 360; a++) msi.Append(a).Append(" 0\n");
                byte[] pattern = Ansi(data.Write("omni.msi", msi.Append("VERTICAL 360\n").ToString() + string.Concat(System.Linq.Enumerable.Range(0, 360).Select(a => a + " 0\n"))));
                int npat = 0, kyant = 0;
                fixed (byte* p = pattern)
                {
                    Module1.ALLATIA_ANTENNA_LOAD_ANTENNA_PATTERN((sbyte*)p, pattern.Length, ref npat, ref exc);
                    Module1.ALLATIA_ANTENNA_GET_ANT_PATTERN2(ref npat, (sbyte*)p, pattern.Length, ref kyant, ref exc);
                }
                Assert.True(npat > 0);
                Assert.Equal((int)allatia.antenna.AntennaFileDataType_F.AFDT_MSI_PLANET, kyant);

                byte[] attn = Ansi(data.Write("gcattn.dat", "version 4 ALLATIA land use attribute file\n2 2\n"
                    + "5, 'Suburban', 8.0 , 0.0 , 1.0 , 1\n6, 'Forest', 15.0 , 0.0 , 1.0 , 1\n       450    850    \n5      6.0    10.0   \n6      9.0    13.0   \n5      0.5    1.5    \n6      2.0    2.0    \n"));
                fixed (byte* a = attn)
                    Module1.GCVR1_RESET_GROUNDCOVER_ATTN((sbyte*)a, attn.Length, ref nerr, ref exc);
                double freq = 650, fattn = 0;
                int code = 5;
                Module1.GCVR1_LOAD_GC_ATTN_FOR_FREQ(ref freq, ref nerr, ref exc);
                Module1.GCVR1_ATTN_FOR_CLUTTER_CODE(ref code, ref fattn, ref exc);
                Assert.Equal(8.0, fattn, 6);

                int seed = 7;
                double x1 = 0, x2 = 0, mu = 100, sigma = 0;
                Module1.ALLATIA_MATH_GAUSSIAN_INIT_SINGLETON(ref seed, ref exc);
                Module1.ALLATIA_MATH_GAUSSIAN_NEXT(ref mu, ref sigma, ref x1, ref exc);
                Assert.Equal(100.0, x1);
                Module1.ALLATIA_MATH_GAUSSIAN_NEXT_SND(ref x2, ref exc);
                Assert.Equal(0, exc);

                // A missing terrain folder comes back as nerr 1 and a logged exception.
                allatia.projectUtils.NotifyAndLog.LogFileLocation = Path.Combine(data.Dir, "log.txt");
                byte[] missing = Ansi(Path.Combine(data.Dir, "no-such-dir")), blank = Ansi("");
                int t1 = 1, t0 = 0;
                double margin = 0;
                fixed (byte* m = missing, b = blank)
                    Module1.ITF_NEW_INIT_TERRAIN_DB((sbyte*)m, missing.Length, (sbyte*)b, blank.Length, (sbyte*)b, blank.Length, (sbyte*)b, blank.Length, (sbyte*)b, blank.Length,
                        ref t1, ref t0, ref t0, ref t0, ref t0, ref margin, ref nerr, ref exc);
                Assert.Equal(1, nerr);
                Assert.Equal(1, exc);
                Assert.Contains("ITF_NEW_INIT_TERRAIN_DB", File.ReadAllText(allatia.projectUtils.NotifyAndLog.LogFileLocation));
            }
        }

        [Fact]
        public void PatternLookupOfAFileNotLoadedAsThatPatternComesBackAsAnException()
        {
            allatia.projectUtils.NotifyAndLog.UseGUI = false;
            using (var data = new KernelData())
            {
                allatia.projectUtils.NotifyAndLog.LogFileLocation = Path.Combine(data.Dir, "log.txt");
                var msi = new StringBuilder("NAME omni\nGAIN 2.15\nHORIZONTAL 360\n");
                for (int a = 0; a < 360; a++) msi.Append(a).Append(" 0\n");
                byte[] pattern = Ansi(data.Write("omni.msi", msi.Append("VERTICAL 360\n").ToString() + string.Concat(Enumerable.Range(0, 360).Select(a => a + " 0\n"))));
                byte[] other = Ansi(Path.Combine(data.Dir, "other.msi"));
                int npat = 0, kyant = 0, exc = -1;
                fixed (byte* p = pattern, o = other)
                {
                    Module1.ALLATIA_ANTENNA_LOAD_ANTENNA_PATTERN((sbyte*)p, pattern.Length, ref npat, ref exc);
                    Module1.ALLATIA_ANTENNA_GET_ANT_PATTERN2(ref npat, (sbyte*)o, other.Length, ref kyant, ref exc);
                }
                Assert.Equal(1, exc);
                Assert.Equal(1, kyant);
            }
        }
    }
}
