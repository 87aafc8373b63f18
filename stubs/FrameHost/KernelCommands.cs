// Part of the native frame's stand-in: the Fortran engine's calls into the signal and
// utility wrappers, with strings passed as blank-padded buffers and their lengths.
using System;
using System.Globalization;
using System.Text;

namespace FrameHost
{
  internal static unsafe class KernelCommands
  {
    private static byte[] Fortran(string s)
    {
      return Encoding.Default.GetBytes(s + "  ");
    }

    private static double D(string s)
    {
      return double.Parse(s, CultureInfo.InvariantCulture);
    }

    private static void Report(string what, int nerr, int exc)
    {
      Console.WriteLine(what + ": nerr " + nerr + ", exception " + exc);
    }

    /// <summary>paths &lt;installDir&gt; &lt;projectDir&gt;</summary>
    internal static void Paths(string[] a)
    {
      byte[] install = Fortran(a[1]), project = Fortran(a[2]);
      int nerr = 0, exc = 0;
      fixed (byte* i = install, p = project)
      {
        Module1.ITF_NEW_INIT_SIGPRO_INSTALL_PATH((sbyte*)i, a[1].Length, ref nerr, ref exc);
        Module1.ITF_NEW_INIT_SIGPRO_PROJECT_PATH((sbyte*)p, a[2].Length, ref nerr, ref exc);
      }
      Report("paths", nerr, exc);
      Module1.SHOW_WORKING_PATHS();
    }

    /// <summary>terrain &lt;gridFileOrFolder&gt; &lt;lat&gt; &lt;lon&gt; &lt;bearing&gt; &lt;lengthKm&gt; &lt;stepKm&gt;: the path profile over the terrain</summary>
    internal static void PathProfile(string[] a)
    {
      byte[] grid = Fortran(a[1]), blank = Fortran("");
      int t1 = 1, t0 = 0, nerr = 0, exc = 0;
      double margin = 0;
      fixed (byte* g = grid, b = blank)
      {
        Module1.ITF_NEW_INIT_TERRAIN_DB((sbyte*)g, grid.Length, (sbyte*)b, blank.Length, (sbyte*)b, blank.Length, (sbyte*)b, blank.Length, (sbyte*)b, blank.Length,
          ref t1, ref t0, ref t0, ref t0, ref t0, ref margin, ref nerr, ref exc);
      }
      Report("terrain", nerr, exc);
      double lat = D(a[2]), lon = D(a[3]), bearing = D(a[4]), length = D(a[5]), step = D(a[6]);
      int frac = 1, tern = 1, gcvr = 0, strt = 0, margins = 0, count = 0;
      Module1.ALLATIA_PATHPROFILE_NEW(&lat, &lon, &bearing, &length, &step, &frac, &tern, &gcvr, &strt, &margins, &count, &nerr, &exc);
      Report("path profile of " + count + " points", nerr, exc);
      for (int index = 1; index <= count; index++)
      {
        int kyTrn = 0, kel = 0, kgcvr = 0, kclut = 0, kyAtn = 0, idflx = 0, ktheta = 0, ppType = 0;
        double dxx = 0, trnHt = 0, bldHt = 0, mgn = 0;
        Module1.ALLATIA_PATHPROFILE_GET_ITEM(&index, &dxx, &kyTrn, &kel, &trnHt, &kgcvr, &kclut, &kyAtn, &bldHt, &mgn, &idflx, &ktheta, &ppType, &nerr, &exc);
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,3} {1,8:F3} km {2,8:F1} m", index, dxx, trnHt));
      }
    }

    /// <summary>field-strength &lt;modelCode&gt; &lt;freqMHz&gt; &lt;haatM&gt; &lt;erpDbk&gt; &lt;distanceKm&gt;: the field strength from ERP and distance</summary>
    internal static void FieldStrength(string[] a)
    {
      int model = int.Parse(a[1]), dstc = (int)allatia.propModel.DstcType.FS_FROM_ERP_AND_DISTANCE;
      int icrv = 0, env = 3, itur = 0, r6602 = 0, exc = 0;
      double freq = D(a[2]), haat = D(a[3]), erp = D(a[4]), fs = 0, dst = D(a[5]), delta = 0, rxHt = 1.5, sdc = 0, rcvrDb = 0;
      Module1.ALLATIA_PROPMODEL_DSTC(&model, &dstc, &freq, &icrv, &haat, &erp, &fs, &dst, &icrv, &delta, &env, &rxHt, &itur, &sdc, &rcvrDb, &r6602, &exc);
      Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "field strength {0:F2} dBu, exception {1}", fs, exc));
    }

    /// <summary>us &lt;lat&gt; &lt;lng&gt;</summary>
    internal static void UsTerritory(string[] a)
    {
      double lat = D(a[1]), lng = D(a[2]);
      int ok = 0, exc = 0;
      Module1.CORE_CHECK_US_ONLY(ref lat, ref lng, ref ok, ref exc);
      Console.WriteLine("in US territory " + ok + ", exception " + exc);
    }

    /// <summary>antenna &lt;patternFile&gt;</summary>
    internal static void Antenna(string[] a)
    {
      byte[] file = Fortran(a[1]);
      int npat = 0, kyant = 0, exc = 0;
      fixed (byte* f = file)
      {
        Module1.ALLATIA_ANTENNA_LOAD_ANTENNA_PATTERN((sbyte*)f, a[1].Length, ref npat, ref exc);
        Module1.ALLATIA_ANTENNA_GET_ANT_PATTERN2(ref npat, (sbyte*)f, a[1].Length, ref kyant, ref exc);
      }
      Console.WriteLine("pattern " + npat + ", file type " + (allatia.antenna.AntennaFileDataType_F)kyant + ", exception " + exc);
      Module1.ALLATIA_ANTENNA_STATUS_DISPLAY();
    }

    /// <summary>gcvr-attn &lt;attenuationFile&gt; &lt;freqMHz&gt; &lt;clutterCode&gt;</summary>
    internal static void GroundCoverAttenuation(string[] a)
    {
      byte[] file = Fortran(a[1]);
      int nerr = 0, exc = 0, code = int.Parse(a[3]);
      double freq = D(a[2]), attn = 0, dbkm = 0;
      fixed (byte* f = file)
      {
        Module1.GCVR1_RESET_GROUNDCOVER_ATTN((sbyte*)f, a[1].Length, ref nerr, ref exc);
      }
      Module1.GCVR1_LOAD_GC_ATTN_FOR_FREQ(ref freq, ref nerr, ref exc);
      Module1.GCVR1_ATTN_FOR_CLUTTER_CODE(ref code, ref attn, ref exc);
      Module1.GCVR1_DBKM_FOR_CLUTTER_CODE(ref code, ref dbkm, ref exc);
      Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "attenuation {0} dB, {1} dB/km, nerr {2}, exception {3}", attn, dbkm, nerr, exc));
    }

    /// <summary>gaussian &lt;seed&gt; &lt;mu&gt; &lt;sigma&gt; &lt;count&gt;</summary>
    internal static void Gaussian(string[] a)
    {
      int seed = int.Parse(a[1]), exc = 0;
      double mu = D(a[2]), sigma = D(a[3]), x = 0;
      Module1.ALLATIA_MATH_GAUSSIAN_INIT_SINGLETON(ref seed, ref exc);
      for (int i = 0; i < int.Parse(a[4]); i++)
      {
        Module1.ALLATIA_MATH_GAUSSIAN_NEXT(ref mu, ref sigma, ref x, ref exc);
        Console.WriteLine(x.ToString(CultureInfo.InvariantCulture));
      }
    }

    /// <summary>demographics &lt;folder&gt; &lt;databaseType&gt;, traffic &lt;folder&gt; &lt;databaseType&gt;</summary>
    internal static void Database(string[] a)
    {
      byte[] dir = Fortran(a[1]);
      int type = int.Parse(a[2]), nerr = 0, exc = 0;
      fixed (byte* d = dir)
      {
        if (a[0] == "demographics")
        {
          Module1.INIT_DEMOGRAPHIC_DB((sbyte*)d, a[1].Length, ref type, ref nerr, ref exc);
        }
        else
        {
          Module1.INIT_TRAFFIC_DB((sbyte*)d, a[1].Length, ref type, ref nerr, ref exc);
        }
      }
      Report(a[0], nerr, exc);
      if (a[0] == "demographics")
      {
        Module1.ALLATIA_DEMOGRAPHIC_STATUS_DISPLAY();
      }
      else
      {
        Module1.ALLATIA_TRAFFIC_STATUS_DISPLAY();
      }
    }

    /// <summary>structures &lt;buildingFolder&gt; &lt;materialFile&gt;</summary>
    internal static void Structures(string[] a)
    {
      byte[] dir = Fortran(a[1]), materials = Fortran(a[2]);
      int force = 0, nerr = 0, exc = 0;
      double margin = 0;
      fixed (byte* d = dir, m = materials)
      {
        Module1.INIT_STRUCTURES_DB((sbyte*)d, a[1].Length, (sbyte*)m, a[2].Length, ref margin, ref force, ref nerr, ref exc);
      }
      Report("structures", nerr, exc);
      Module1.ALLATIA_STRUCTURES_STATUS_DISPLAY();
    }
  }
}
