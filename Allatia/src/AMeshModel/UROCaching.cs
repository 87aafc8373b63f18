using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ALLATIA.Util;
using AMeshModel.SOLNEVAN;

namespace AMeshModel
{
    /// <summary>
    /// Path loss and margin between pairs of UROs with the model's propagation, kept by the
    /// pair's position checksums and saved per propagation model in the smart-grid folder.
    /// </summary>
    public class UROCaching
    {
        ModelParameters model;
        int propModel;
        Dictionary<long, double[]> cache = new Dictionary<long, double[]>();

        public UROCaching(ModelParameters model, int propModel, UROList uros)
        {
            this.model = model;
            this.propModel = propModel;
        }

        static string getCachePath(int propModel)
        {
            return DataPath.GetSmartGridDir() + "\\SOLNEVANPathloss" + propModel + ".csv";
        }

        public static void DeleteCacheFiles(int propModel)
        {
            if (File.Exists(getCachePath(propModel))) File.Delete(getCachePath(propModel));
        }

        public void initializeCache()
        {
            cache.Clear();
            string path = getCachePath(propModel);
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] a = line.Split(',');
                long k;
                double pl, m, ok;
                if (a.Length == 4 && long.TryParse(a[0], out k) && double.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out pl)
                    && double.TryParse(a[2], NumberStyles.Float, CultureInfo.InvariantCulture, out m) && double.TryParse(a[3], NumberStyles.Float, CultureInfo.InvariantCulture, out ok))
                    cache[k] = new double[] { pl, m, ok };
            }
        }

        public int getCount() { return cache.Count; }

        public void SaveCacheFiles()
        {
            List<string> lines = new List<string>(cache.Count);
            foreach (var kv in cache)
                lines.Add(kv.Key + "," + kv.Value[0].ToString("R", CultureInfo.InvariantCulture) + "," + kv.Value[1].ToString("R", CultureInfo.InvariantCulture) + "," + kv.Value[2].ToString(CultureInfo.InvariantCulture));
            File.WriteAllLines(getCachePath(propModel), lines.ToArray());
        }

        /// <summary>
        /// Path loss, margin, and 1 when both meter types are known and share a frequency.
        /// </summary>
        double[] lookup(uro a, uro b)
        {
            uint ca = a.getCRC(), cb = b.getCRC();
            long k = ca < cb ? ((long)ca << 32) | cb : ((long)cb << 32) | ca;
            double[] v;
            if (cache.TryGetValue(k, out v)) return v;
            double signal, d;
            double margin = model.propagate.getMarginAndSignal(a.radio, b.radio, model, out signal, out d);
            bool ok = margin > -9000;
            double pl = ok ? model.propagate.getPathLoss(d, a.radio, b.radio, model.meterTypes.Types[a.radio.meterTypeID], model.meterTypes.Types[b.radio.meterTypeID]) : double.MaxValue;
            v = new double[] { pl, margin, ok ? 1 : 0 };
            cache[k] = v;
            return v;
        }

        public double getPathlossForUros(uro a, uro b, out bool ok)
        {
            double[] v = lookup(a, b);
            ok = v[2] == 1;
            return v[0];
        }

        public double getPathlossAndMarginForUros(uro a, uro b, out double margin)
        {
            double[] v = lookup(a, b);
            margin = v[1];
            return v[0];
        }

        public double GetMarginForUros(uro a, uro b)
        {
            return lookup(a, b)[1];
        }
    }
}
