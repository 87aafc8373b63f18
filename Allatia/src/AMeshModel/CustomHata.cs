/*
 * Computes radio path loss between two points from a formula whose constants live in the editable
 * coeff array, optionally falling back to free-space loss below a crossover distance. Each
 * path-loss method clamps the lower and higher antenna heights, builds a height term from
 * coeff[7..10] and a base loss from coeff[1..6], then adjusts the result by environment. The
 * object can be copied, and ToStringForCRC turns its settings into a string.
 */
using System;
using System.Linq;

namespace AMeshModel {
    [Serializable]
    public class CustomHata {
        //=======================Public variables========================
        public enum Environment { Open, Suburban, Urban }
        /// <summary>
        /// ToStringForCRC reads indices 0 to 10, so the array must keep at least 11 entries; the
        /// loss formulas read indices 1 to 10.
        /// </summary>
        public double[] coeff = { 0, 69.55, 26.16, 13.82, 44.9, 6.55, 0, 1.1, 0.7, 1.56, 0.8 };

        public Environment environmnent;
        /// <summary>
        /// Distance below which getPathLoss returns free-space loss, but only while use_crossover
        /// is true.
        /// </summary>
        public double crossover_distance_km = 0.100;
        public bool use_crossover = false;
        private double frequency; private double log10freq;

        /// <summary>
        /// Joins the crossover distance, the flag, the environment and the eleven coefficients in a
        /// fixed order with no separators; frequency is left out, so two objects that differ only
        /// in frequency give the same string.
        /// </summary>
        internal string ToStringForCRC() {
            string crc = "";
            crc += crossover_distance_km.ToString();
            crc += use_crossover.ToString();
            crc += environmnent.ToString();
            for (int i=0; i<11; i++) {
                crc += coeff[i].ToString();
            }
            return crc;
        }

        public CustomHata() {
            environmnent = Environment.Open;
        }
        /// <summary>
        /// Environment is copied after setFrequency because setFrequency resets it to Open;
        /// reversing the order would lose the source's environment. Cloning coeff keeps later edits
        /// to one object out of the other.
        /// </summary>
        public CustomHata(CustomHata ch) {
            setFrequency(ch.frequency);
            environmnent = ch.environmnent;
            crossover_distance_km = ch.crossover_distance_km;
            use_crossover = ch.use_crossover;
            this.coeff = (double[])ch.coeff.Clone();

        }
        internal void setFrequency(double f) {
            this.frequency = f;
            this.log10freq = Math.Log10(f);
            environmnent = Environment.Open;
        }
        internal double getFreeSpaceLoss(double d_km, MeterType m_t) {
            return 20 * Math.Log10(d_km) + 20 * m_t.getLogFrequency() + 32.45;
        }

        internal double getPathLoss(double dist, MeterType tx, MeterType rx, double buildingHeight1, double buildingHeight2, float txHeight, float rxHeight) {
            if (use_crossover && dist < crossover_distance_km) {
                return getFreeSpaceLoss(dist, tx);
            }
            // The lower summed height takes the hm role and the higher takes hb, so it doesn't
            // matter which end is tx or rx: rx 2 m on a 0 m building and tx 30 m on a 15 m
            // building give hm = 2 and hb = 45.
            double hm = Math.Min(rxHeight + buildingHeight2, txHeight + buildingHeight1);
            double hb = Math.Max(rxHeight + buildingHeight2, txHeight + buildingHeight1);
            double f_log = tx.getLogFrequency();

            // hm is clamped to 1..10 and hb to 1..1200, which keeps Math.Log10(hb) finite; a 12 m
            // end becomes hm = 10.
            if (hm < 1) {
                hm = 1;
            }
            if (hm > 10) {
                hm = 10;
            }

            if (hb > 1200) {
                hb = 1200;
            }
            if (hb < 1) {
                hb = 1;
            }
            double a = (coeff[7] * f_log - coeff[8]) * hm - (coeff[9] * f_log - coeff[10]);
            double hata_path = coeff[1] + coeff[2] * f_log - coeff[3] * Math.Log10(hb) - a + (coeff[4] - coeff[5] * Math.Log10(hb)) * Math.Log10(dist) + coeff[6];
            double correction = 0;
            // Open and Suburban subtract frequency-dependent terms from the base loss, and Urban
            // returns it unchanged.
            if (this.environmnent == Environment.Open) {
                correction = hata_path - 4.78 * (f_log * f_log) + 18.33 * f_log - 40.94;
            } else if (this.environmnent == Environment.Suburban) {
                double f_log1_28 = tx.getLogFrequency28(); //log10(frequency/28.0);
                correction = hata_path - 2 * (f_log1_28 * f_log1_28) - 5.4;
            } else if (this.environmnent == Environment.Urban) {
                correction = hata_path;
            }
            return correction;
        }
        /// <summary>
        /// Unlike the two-point overload, the receiver height is used without a building term, only
        /// the transmitter side adds buildingHeight, and frequency comes from rx.
        /// </summary>
        internal double getPathLoss(double dist, double TxAntHeight, MeterType rx, double buildingHeight, float rxHeight) {
            if (use_crossover && dist < crossover_distance_km) {
                return getFreeSpaceLoss(dist, rx);
            }
            double hm = rxHeight;
            double hb = TxAntHeight + buildingHeight;
            double f_log = rx.getLogFrequency();

            if (hm < 1) {
                hm = 1;
            }
            if (hm > 10) {
                hm = 10;
            }

            if (hb > 1200) {
                hb = 1200;
            }
            if (hb < 1) {
                hb = 1;
            }
            double a = (coeff[7] * f_log - coeff[8]) * hm - (coeff[9] * f_log - coeff[10]);
            double hata_path = coeff[1] + coeff[2] * f_log - coeff[3] * Math.Log10(hb) - a + (coeff[4] - coeff[5] * Math.Log10(hb)) * Math.Log10(dist) + coeff[6];
            double correction = 0;
            if (this.environmnent == Environment.Open) {
                correction = hata_path - 4.78 * (f_log * f_log) + 18.33 * f_log - 40.94;
            } else if (this.environmnent == Environment.Suburban) {
                double f_log1_28 = rx.getLogFrequency28(); //log10(frequency/28.0);
                correction = hata_path - 2 * (f_log1_28 * f_log1_28) - 5.4;
            } else if (this.environmnent == Environment.Urban) {
                correction = hata_path;
            }
            return correction;
        }

        /// <summary>
        /// Uses the same formula with an explicit frequency and raw heights and skips the crossover
        /// check.
        /// </summary>
        internal double getPathLossTest(double freq, double dist, double hm, double hb) {
            double f_log = Math.Log10(freq); //=getLogFrequency = log10(frequency)

            if (hm < 1) {
                hm = 1;
            }
            if (hm > 10) {
                hm = 10;
            }

            if (hb > 1200) {
                hb = 1200;
            }
            if (hb < 1) {
                hb = 1;
            }
            double a = (coeff[7] * f_log - coeff[8]) * hm - (coeff[9] * f_log - coeff[10]);
            double hata_path = coeff[1] + coeff[2] * f_log - coeff[3] * Math.Log10(hb) - a + (coeff[4] - coeff[5] * Math.Log10(hb)) * Math.Log10(dist) + coeff[6];
            double correction = 0;
            if (this.environmnent == Environment.Open) {
                correction = hata_path - 4.78 * (f_log * f_log) + 18.33 * f_log - 40.94;
            } else if (this.environmnent == Environment.Suburban) {
                double freq_factor = Math.Log10(freq / 28.0);
                correction = hata_path - 2 * (freq_factor * freq_factor) - 5.4;
            } else if (this.environmnent == Environment.Urban) {
                correction = hata_path;
            }
            return correction;
        }
    }
}
