/*
 * Fits a piecewise-linear curve of value against log distance to study results read from the
 * cached pathloss.tmp file. It returns the curve as breakpoint distances, values and slopes.
 * CalculateBreakPoints reads and sorts the records. MakeBreakPoints then trims them to the bounds,
 * averages them down to at most 400 points and builds a private instance; that instance's node
 * arrays are the same pd and pPI arrays MakeBreakPoints reads back afterwards. Approximate seeds
 * the nodes with ApproxSignal, then alternates OptimizeY and OptimizeX node by node, scoring each
 * trial move with LocalErr, until the global error from WhatErr stops changing. Problems are
 * reported in message boxes and return false.
 */
namespace ALLATIA.Core.PropModel
{
    using System;
    using System.Linq;

    using System.IO;
    using System.Windows.Forms;


    using ALLATIA.Util;

    public class CalcBreakPoint
    {
        /// <summary>
        /// Keeps a distance with its value so the two arrays can be sorted together. The comparison
        /// operators look at distance only.
        /// </summary>
        private class IntensityRadiusPair
        {
            public double distance;
            public double intensity;

            public static bool operator <(IntensityRadiusPair lhs, IntensityRadiusPair rhs)
            {
                return lhs.distance < rhs.distance;
            }
            public static bool operator >(IntensityRadiusPair lhs, IntensityRadiusPair rhs)
            {
                return lhs.distance > rhs.distance;
            }
        }

        const double MIN_PRECISION = 0.01;

        int num_data_;
        /// <summary>
        /// Counts the fitted nodes, one more than the breakpoints the caller asked for. Node and
        /// data x values, and lower_bound_ and upper_bound_, are natural logs of distance.
        /// </summary>
        int num_breakpoint_;
        double[] x_meas_data_;
        double[] y_meas_data_;
        double[] x_breakpoint_;
        double[] y_breakpoint_;

        /// <summary>
        /// Limits for the value search in OptimizeY. The constructor sets max_power_ to twice the
        /// largest measured value and min_power_ to 0.
        /// </summary>
        double max_power_;
        double min_power_;
        double mean_error_;
        double sigma2_error_;
        double lower_bound_;
        double upper_bound_;

        /// <summary>
        /// The three ref arrays are filled by index and never replaced, so the caller must size
        /// each one to at least number_of_breakpoints. On a false result the arrays are left as
        /// passed and both error outputs are 0.
        /// </summary>
        public static bool CalculateBreakPoints(int number_of_breakpoints, double lower_bound, double upper_bound, 
            ref double[] breakpoint_distances, ref double[] breakpoint_values, ref double[] breakpoint_slopes, out double sigma_square_error, out double meanError)
        {
            double[] distances, values;
            int numOfPoints = 0;
            sigma_square_error = 0;
            meanError = 0;
            bool success = CreateDistanceValueArrays(ref numOfPoints, out distances, out values);
            if (!success) return false;

            SortDistanceIntensity(numOfPoints, ref distances, ref values);
            success = MakeBreakPoints(numOfPoints, distances, values, number_of_breakpoints, ref breakpoint_distances, ref breakpoint_values, ref breakpoint_slopes, lower_bound, upper_bound, out sigma_square_error, out meanError);
            return success;
        }

        /// <summary>
        /// Expects a count on the first line followed by exactly that many records. A missing file,
        /// an unreadable count or a count mismatch shows a warning and returns false with empty
        /// arrays.
        /// </summary>
        private static bool CreateDistanceValueArrays(ref int number_of_points, out double[] distances, out double[] values)
        {
            distances = new double[] { };
            values = new double[] { };

            int recordNumber;
            double distance;
            double value;

            int number_of_lines;
            string tempFile = DataPath.MakeCacheFileName("pathloss.tmp");
            if (!File.Exists(tempFile))
            {
                MessageBox.Show("The study result file pathloss.tmp does not exist.", 
                                                                        "Warning",
                                                                        MessageBoxButtons.OK);
                return false;
            }

            string[] allLines = File.ReadAllLines(tempFile);

            // Read num_of_lines.
            string line = allLines[0];
            bool result = int.TryParse(line, out number_of_lines);
            if (!result)
            {
                MessageBox.Show("Could not read number of points value from pathloss.tmp file.",
                                                        "Warning",
                                                        MessageBoxButtons.OK);

                return false;
            }

            number_of_points = number_of_lines;

            if (number_of_points != allLines.Count() - 1)
            {
                MessageBox.Show("Number of points in pathloss.tmp header do not match the actual number of lines in the file.",
                                                        "Warning",
                                                        MessageBoxButtons.OK);
                return false;
            }

            distances = new double[number_of_lines];
            values = new double[number_of_lines];
            for (recordNumber = 0; recordNumber < number_of_lines; recordNumber++)
            {
                line = allLines[recordNumber + 1];

                // Distance is the 12 characters starting at column 9 and the value is the 8
                // characters starting at column 33, both zero-based. Each record must therefore be
                // at least 41 characters long, or Substring throws. A field that fails to parse is
                // stored as 0, because TryParse sets its out value to 0 on failure.
                string distance_str = line.Substring(9, 12);
                double.TryParse(distance_str, out distance);
                distances[recordNumber] = distance;

                string value_str = line.Substring(33, 8);
                double.TryParse(value_str, out value);
                values[recordNumber] = value;
            }

            return true;
        }
        /// <summary>
        /// Requires radius sorted in ascending order. Leading points below lower_bound are removed
        /// by shifting both arrays down. Trailing points above upper_bound are removed by reducing
        /// size only. The arrays keep their length. Example: radius {1, 2, 5, 9} with bounds 1.5
        /// and 6 becomes {2, 5, 9, 9} with size 2, so only {2, 5} is used.
        /// </summary>
        private static bool PutArraysInBound(ref int size, ref double[] radius, ref double[] intense, double lower_bound, double upper_bound)
        {
            double lastdist = radius[size - 1];
            if (lastdist < lower_bound || radius[0] > upper_bound)
            {
                MessageBox.Show("No data in array between bounds.",
                                                                    "Warning",
                                                                    MessageBoxButtons.OK);
                return false;
            }

            int index = 0;
            // Leading points below the bound are removed by shifting both arrays down, so callers
            // can keep reading from index 0.
            while (radius[index] < lower_bound)
            {
                index++;
                size = size - 1;
            }
            if (index > 0)
            {
                Array.Copy(radius, index, radius, 0, size);
                Array.Copy(intense, index, intense, 0, size);
            }
            index = size - 1;
            lastdist = radius[index];
            while (lastdist > upper_bound)
            {
                index--;
                lastdist = radius[index];
                size = size - 1;
            }

            return true;
        }
        /// <summary>
        /// Sorts the first size entries by distance, keeping each value with its distance, and
        /// writes the result back into the same array objects. Because the arrays are never
        /// replaced, the breakpoint arrays shared with MakeBreakPoints remain valid when
        /// Approximate sorts them. OrderBy is stable, so equal distances keep their order.
        /// </summary>
        private static void SortDistanceIntensity(int size, ref double[] radius, ref double[] intense)
        {
            IntensityRadiusPair[] elements = new IntensityRadiusPair[size];

            int i;
            for (i = 0; i < size; i++)
            {
                elements[i] = new IntensityRadiusPair();
                elements[i].distance = radius[i];
                elements[i].intensity = intense[i];
            }

            // Now, we sort this array by distance.
            int index = 0;
            var sortedArray = elements.OrderBy(x => x.distance);
            foreach (var pair in sortedArray)
            {
                radius[index] = pair.distance;
                intense[index] = pair.intensity;
                index++;
            }
        }
        private static bool MakeBreakPoints(int num_data, double[] x_data_bound, double[] y_data_bound,
            int num_breakpoint, ref double[] x_breakpoint, ref double[] y_breakpoint, ref double[] slope_breakpoint,
            double lower_bound, double upper_bound, out double sigma_squared, out double mean_error)
        {
            sigma_squared = 0;
            mean_error = 0;

            int num_data_new = num_data;

            // Bounds below 0.001 are clamped to 0.001 before the log, so a zero or negative bound
            // does not produce an infinite or NaN log.
            double lower_bound_log;
            if (lower_bound < 0.001)
            {
                lower_bound_log = Math.Log(0.001);
            }
            else
            {
                lower_bound_log = Math.Log(lower_bound);
            }

            double upper_bound_log;
            if (upper_bound < 0.001)
            {
                upper_bound_log = Math.Log(0.001);
            }
            else
            {
                upper_bound_log = Math.Log(upper_bound);
            }

            // Sized one larger than the requested breakpoint count. The instance writes its fitted
            // log distances and values directly into these two arrays.
            double[] pd = new double[num_breakpoint + 1];
            double[] pPI = new double[num_breakpoint + 1];

            if(!PutArraysInBound(ref num_data_new, ref x_data_bound, ref y_data_bound, lower_bound, upper_bound))
            {
                return false;
            }

            if (num_data_new < num_breakpoint)
            {
                MessageBox.Show("Not enough data in measurement file for calculations!", 
                                                                       "Warning",
                                                                       MessageBoxButtons.OK);
                return false;
            }

            // Reduce the size of the data passed to the approximation by sampling
            // when there are more points than MIN_ARRAY_COUNT.
            const int MIN_ARRAY_COUNT = 400;
            CalcBreakPoint calcBreakPoint = null;
            // Small data sets are used whole: distances are converted to logs and values are
            // passed unchanged.
            if (num_data_new <= MIN_ARRAY_COUNT)
            {
                double[] x_data_bound_log = new double[MIN_ARRAY_COUNT];
                for (int i = 0; i < num_data_new; ++i)
                {
                    x_data_bound_log[i] = Math.Log(x_data_bound[i]);
                }

                calcBreakPoint = new CalcBreakPoint(num_data_new, x_data_bound_log, y_data_bound,
                    num_breakpoint + 1, pd, pPI, lower_bound_log, upper_bound_log);
                calcBreakPoint.Approximate(MIN_PRECISION);

            }
            else
            {
                // SAMPLING.
                double[] x_data_bound_reduced = new double[MIN_ARRAY_COUNT];
                double[] y_data_bound_reduced = new double[MIN_ARRAY_COUNT];
                // Example: 1000 points give chunk_size 2, but 1000 / 2 = 500 is more than 400, so
                // chunk_size becomes 3 and new_size 333, and the last point is dropped. 800 points
                // keep chunk_size 2 and give exactly 400 averages.
                int chunk_size = num_data_new / MIN_ARRAY_COUNT;

                // If the reduced data would not fit in x_data_bound_reduced, increment the chunk_size.
                if (num_data_new / chunk_size > MIN_ARRAY_COUNT)
                {
                    chunk_size = chunk_size + 1;
                }
                int new_size = num_data_new / chunk_size;
                int chunk_idx;

                // Each reduced point is the plain average of one chunk of consecutive points.
                // Distances are averaged first and converted to logs afterwards.
                for (chunk_idx = 0; chunk_idx < new_size; ++chunk_idx)
                {
                    x_data_bound_reduced[chunk_idx] = 0;
                    y_data_bound_reduced[chunk_idx] = 0;
                    int in_idx;
                    for (in_idx = 0; in_idx < chunk_size; ++in_idx)
                    {
                        x_data_bound_reduced[chunk_idx] +=
                            x_data_bound[chunk_idx * chunk_size + in_idx];
                        y_data_bound_reduced[chunk_idx] +=
                            y_data_bound[chunk_idx * chunk_size + in_idx];
                    }
                    x_data_bound_reduced[chunk_idx] =
                        x_data_bound_reduced[chunk_idx] / chunk_size;
                    y_data_bound_reduced[chunk_idx] =
                        y_data_bound_reduced[chunk_idx] / chunk_size;
                }

                for (chunk_idx = 0; chunk_idx < new_size; ++chunk_idx)
                {
                    x_data_bound_reduced[chunk_idx] = Math.Log(x_data_bound_reduced[chunk_idx]);
                }

                calcBreakPoint = new CalcBreakPoint(new_size, x_data_bound_reduced, y_data_bound_reduced,
                    num_breakpoint + 1, pd, pPI, lower_bound_log, upper_bound_log);
                calcBreakPoint.Approximate(MIN_PRECISION);
            }

            sigma_squared = calcBreakPoint.GetSigma2Err();
            mean_error = calcBreakPoint.GetMeanErr();

            int i2;
            // Only the first num_breakpoint nodes are returned; the extra node serves only as the
            // far end of the last slope. Each slope is the negated change in value per unit of log
            // distance, or 0 where two nodes share a distance. Example: nodes at logs 0 and 2 with
            // values 60 and 100 give slope -(100 - 60) / 2 = -20.
            for (i2 = 0; i2 < num_breakpoint; i2++)
            {
                x_breakpoint[i2] = Math.Exp(pd[i2]);
                y_breakpoint[i2] = pPI[i2];

                if (pd[i2] != pd[i2 + 1])
                {
                    slope_breakpoint[i2] = -(pPI[i2 + 1] - pPI[i2]) / (pd[i2 + 1] - pd[i2]);
                }
                else
                {
                    slope_breakpoint[i2] = 0;
                }
            }

            return true;
        }

        private double GetMeanErr()
        {
            return mean_error_;
        }

        private double GetSigma2Err()
        {
            return sigma2_error_;
        }

        /// <summary>
        /// Replaces the measurement arrays and count, but leaves the bounds, power limits and
        /// breakpoints unchanged.
        /// </summary>
        private void UpdateData(int num_data, double[] x_data, double[] y_data)
        {
            num_data_ = num_data;

            x_meas_data_ = x_data;
            y_meas_data_ = y_data;
        }

        /// <summary>
        /// Stores references to the arrays it is given instead of copying them, so every node
        /// update writes into the caller's arrays.
        /// </summary>
        private CalcBreakPoint(int num_data, double[] x_data, double[] y_data,
            int num_breakpoint, double[] x_breakpoint, double[] y_breakpoint,
            double lower_bound, double upper_bound)
        {
            num_data_ = num_data;

            x_meas_data_ = x_data;
            y_meas_data_ = y_data;

            num_breakpoint_ = num_breakpoint;

            x_breakpoint_ = x_breakpoint;
            y_breakpoint_ = y_breakpoint;

            lower_bound_ = lower_bound;
            upper_bound_ = upper_bound;

            max_power_ = y_meas_data_[0];

            int i;
            for (i = 1; i < num_data_; ++i)
            {
                if (y_meas_data_[i] > max_power_)
                {
                    max_power_ = y_meas_data_[i];
                }
            }

            min_power_ = 0;
            max_power_ = 2 * max_power_;

            // Seeds node i from data index (num_data / num_breakpoint) * i, with the integer
            // division done first. Example: 100 points and 5 nodes give indices 0, 20, 40, 60 and
            // 80.
            for (i = 0; i < num_breakpoint_; ++i)
            {
                int ind = num_data_ / num_breakpoint_ * i;
                y_breakpoint_[i] = y_meas_data_[ind];
                x_breakpoint_[i] = x_meas_data_[ind];
            }

            // Pins node 0 to the lower bound and the second-last node to the upper bound. The last
            // node goes to twice the upper bound in log terms, with the largest measured value.
            x_breakpoint_[num_breakpoint_ - 2] = upper_bound_;
            x_breakpoint_[num_breakpoint_ - 1] = 2.0 * upper_bound_;
            y_breakpoint_[num_breakpoint_ - 1] = max_power_ / 2.0;
            x_breakpoint_[0] = lower_bound_;

            mean_error_ = 0;
            sigma2_error_ = 0;
        }

        /// <summary>
        /// Tries moving node n by 12% of the gap toward each neighbor, or toward the upper bound
        /// for the last two nodes. If either trial improves on staying put, it keeps the better
        /// one. If neither helps and the bracket is valid, it passes h_up, 0 and h_down to
        /// NumericUtil.Golden with AdaptorVaryX and applies the returned dx. Node 0 is refused. The
        /// return value is 0 whenever a plain trial step was taken.
        /// </summary>
        private double OptimizeX(int n)
        {
            double eps = 0.12;
            double h_up = 0;
            double h_down = 0;
            double dx = 0;

            if (n == 0)
            {
                MessageBox.Show("Parameter passed in to OptimizeX is zero, cannot proceed",
                                                                        "Warning",
                                                                        MessageBoxButtons.OK);

                return -1;
            }

            if (n > 0)
            {
                // Example: neighbors at 1.0 and 3.0 around a node at 2.0 give h_down = -0.12 and
                // h_up = 0.12.
                h_down = -eps * (x_breakpoint_[n] - x_breakpoint_[n - 1]);
            }

            if (n == num_breakpoint_ - 1)
            {
                h_down = -eps * (x_breakpoint_[n] - upper_bound_);
            }

            if (n < num_breakpoint_ - 2)
            {
                h_up = eps * (x_breakpoint_[n + 1] - x_breakpoint_[n]);
            }
            else if (n == num_breakpoint_ - 2)
            {
                h_up = eps * (upper_bound_ - x_breakpoint_[n]);
            }
            else if (n == num_breakpoint_ - 1)
            {
                h_up = upper_bound_ - lower_bound_;
            }

            double err2 = LocalErr(n, h_up, 0);
            double err1 = LocalErr(n, 0, 0);
            double err3 = LocalErr(n, h_down, 0);

            // If the two trial errors are equal, the downward step is taken.
            if (err2 < err1 || err3 < err1)
            {
                if (err2 < err3)
                {
                    x_breakpoint_[n] += h_up;
                }
                else
                {
                    x_breakpoint_[n] += h_down;
                }
            }
            else if (h_up > 0 && h_down < 0)
            {
                CalcBreakPoint.AdaptorVaryX func_x = new CalcBreakPoint.AdaptorVaryX(0, n, this);

                NumericUtil.Golden(h_up, 0, h_down, func_x, MIN_PRECISION, ref dx);

                x_breakpoint_[n] += dx;
            }

            return dx;
        }

        /// <summary>
        /// Trial steps move the value 20% of the way toward min_power_, and 20% toward max_power_
        /// for node 0 or toward the previous node's value for other nodes. If the previous value is
        /// higher, the node is raised to that value plus MIN_PRECISION and the method returns 0 at
        /// once; for example, 80 and 75 give 80.01. Returns a nonzero dy only when
        /// NumericUtil.Golden was used.
        /// </summary>
        private double OptimizeY(int n)
        {
            double hy1 = 0;
            double hy0 = (min_power_ - y_breakpoint_[n]) * 0.2;
            double hy2;
            if (n == 0)
            {
                hy2 = (max_power_ - y_breakpoint_[n]) * 0.2;
            }
            else
            {
                hy2 = (y_breakpoint_[n - 1] - y_breakpoint_[n]) * 0.2;
                if (y_breakpoint_[n - 1] > y_breakpoint_[n])
                {
                    y_breakpoint_[n] = y_breakpoint_[n - 1] + MIN_PRECISION;

                    return 0;
                }
            }

            double err2 = LocalErr(n, 0, hy2);
            double err1 = LocalErr(n, 0, hy1);
            double err0 = LocalErr(n, 0, hy0);

            double dy = 0;
            // The Golden search runs only when staying put is no worse than either trial.
            // Otherwise the better trial is taken, with hy0 chosen on a tie.
            if (err2 >= err1 && err0 >= err1)
            {
                CalcBreakPoint.AdaptorVaryY func_y = new CalcBreakPoint.AdaptorVaryY(0, n, this);

                NumericUtil.Golden(hy2, hy1, hy0, func_y, MIN_PRECISION, ref dy);

                y_breakpoint_[n] += dy;
            }
            else if (err2 < err0)
            {
                y_breakpoint_[n] += hy2;
            }
            else
            {
                y_breakpoint_[n] += hy0;
            }

            return dy;
        }

        /// <summary>
        /// Scores only the segments that touch node n: it moves the node by dx and dy, sums the
        /// squared residuals, then subtracts the same offsets again. It relies on data and nodes
        /// both being sorted by x and resumes each bin's scan where the previous bin stopped. Node
        /// 0 and the last node score one segment each; other nodes score two.
        /// </summary>
        private double LocalErr(int n, double dx, double dy)
        {
            double err = 0;
            int start_meas = 0;

            x_breakpoint_[n] += dx;
            y_breakpoint_[n] += dy;

            // x_breakpoint_[n-1], x_breakpoint_[n] is involved in the calculation
            for (int bin = Math.Max(0, n - 1); bin < Math.Min(num_breakpoint_ - 1, n + 1); ++bin)
            {

                for (int meas = start_meas; meas < num_data_; ++meas)
                {
                    double x1 = x_meas_data_[meas];

                    if (x1 > x_breakpoint_[bin + 1])
                    {
                        start_meas = meas;
                        break;
                    }
                    else if (x1 >= x_breakpoint_[bin])
                    {
                        double y1;
                        double y2 = y_meas_data_[meas];
                        // When a segment has zero width, the model value is the mean of its two
                        // node values, which avoids dividing by zero.
                        if (x_breakpoint_[bin + 1] == x_breakpoint_[bin])
                        {
                            y1 = 0.5 * (y_breakpoint_[bin] + y_breakpoint_[bin + 1]);
                        }
                        else
                        {
                            y1 = y_breakpoint_[bin] +
                                (y_breakpoint_[bin + 1] - y_breakpoint_[bin])
                                * (x1 - x_breakpoint_[bin]) /
                                (x_breakpoint_[bin + 1] - x_breakpoint_[bin]);
                        }

                        err += (y1 - y2) * (y1 - y2);
                    }
                }
            }

            x_breakpoint_[n] -= dx;
            y_breakpoint_[n] -= dy;

            return err;
        }

        /// <summary>
        /// Matches each point to the half-open segment [x_bin, x_bin+1) that contains it, searching
        /// forward from the last match. Points outside every segment add nothing but still count in
        /// num_data_. mean_error_ receives the mean of model minus measurement, and sigma2_error_
        /// receives the square root of the mean squared error. The method returns the mean squared
        /// error itself.
        /// </summary>
        private double WhatErr()
        {
            mean_error_ = 0;
            double sum_square_error = 0;
            double current_err;

            // Current breakpoint for meas points;
            int bin = 0;
            for (int meas = 0; meas < num_data_; ++meas)
            {
                double x1;
                double y1;

                x1 = x_meas_data_[meas];
                y1 = y_meas_data_[meas];
                double y2;

                for (int bin2 = bin; bin2 < num_breakpoint_ - 1; ++bin2)
                {
                    if (x1 >= x_breakpoint_[bin2] &&
                       x1 < x_breakpoint_[bin2 + 1])
                    {
                        y2 = y_breakpoint_[bin2] +
                            (y_breakpoint_[bin2 + 1] - y_breakpoint_[bin2])
                             * (x1 - x_breakpoint_[bin2]) /
                             (x_breakpoint_[bin2 + 1] - x_breakpoint_[bin2]);
                        current_err = (y2 - y1) * (y2 - y1);

                        sum_square_error += current_err;
                        mean_error_ += y2 - y1;

                        bin = bin2;
                        break;
                    }
                }
            }

            mean_error_ = mean_error_ / (double)num_data_;
            sigma2_error_ = Math.Sqrt(sum_square_error / num_data_);

            return sum_square_error / num_data_;
        }

        /// <summary>
        /// Runs at most 98 passes. Each pass restores x order among the nodes and pushes apart
        /// nodes that share a distance. Every seventh pass it checks WhatErr against the previous
        /// check. Otherwise it refines node 0's value, then each other node's distance and value in
        /// turn. Returns the number of passes started.
        /// </summary>
        private int Approximate(double limit)
        {
            int i, step = 0;
            double last_err = 0, current_err;

            ApproxSignal();

            for (i = 1; i < 99; ++i)
            {
                ++step;

                SortDistanceIntensity(num_breakpoint_, ref x_breakpoint_, ref y_breakpoint_);
                for (int j = 0; j < num_breakpoint_ - 1; ++j)
                {
                    if (x_breakpoint_[j + 1] == x_breakpoint_[j])
                    {
                        var r = new Random();
                        // Next(9) returns 0 to 8, so the nudge is 0.01 to 0.09. Sorting again
                        // keeps the order valid for the pairs still to be checked.
                        x_breakpoint_[j + 1] = x_breakpoint_[j + 1] + MIN_PRECISION * (1 + r.Next(9));
                        SortDistanceIntensity(num_breakpoint_, ref x_breakpoint_, ref y_breakpoint_);
                    }
                }

                if (i % 7 == 0)
                {
                    // The first check, at pass 7, compares against 0, so it can stop only if the
                    // error itself is below limit.
                    current_err = last_err;
                    last_err = WhatErr();

                    if (Math.Abs(last_err - current_err) < limit) break;
                }

                OptimizeY(0);
                for (int cnt = 1; cnt < num_breakpoint_; ++cnt)
                {
                    OptimizeX(cnt);
                    OptimizeY(cnt);
                }
            }

            return step;
        }

        /// <summary>
        /// Replaces the seeds for nodes 1 onward with averages of consecutive groups of step
        /// points, skipping point 0. Nothing changes unless there are more data points than nodes.
        /// step is (num_data - 1) / (num_breakpoint - 1) rounded up. Example: 101 points and 6
        /// nodes give step 20, so node 1 averages points 1 to 20 and node 5 averages points 81 to
        /// 100.
        /// </summary>
        private void ApproxSignal()
        {
            if (num_breakpoint_ < num_data_)
            {
                int step;
                step = (num_data_ - 1 + (num_breakpoint_ - 1) - 1) / (num_breakpoint_ - 1);

                for (int i = 1; i < num_breakpoint_; ++i)
                {
                    int count = 0;

                    double x1 = 0, y1 = 0;

                    for (int j = 1 + (i - 1) * step; j < num_data_ && j < 1 + i * step; ++j)
                    {
                        ++count;

                        x1 += x_meas_data_[j];
                        y1 += y_meas_data_[j];
                    }

                    // An empty group would divide by zero, so count is set to 1 and the node is
                    // placed at 0, 0.
                    if (count == 0) ++count;

                    x_breakpoint_[i] = x1 / count;
                    y_breakpoint_[i] = y1 / count;
                }

                // Keeps the second-last node at or below the upper bound, the last node not below
                // it, and the last value no lower than the one before it. Node 0 is set back to
                // the lower bound.
                if (x_breakpoint_[num_breakpoint_ - 2] > upper_bound_)
                    x_breakpoint_[num_breakpoint_ - 2] = upper_bound_;

                if (x_breakpoint_[num_breakpoint_ - 1] < upper_bound_)
                    x_breakpoint_[num_breakpoint_ - 1] = 2.0 * upper_bound_;

                if (y_breakpoint_[num_breakpoint_ - 1] < y_breakpoint_[num_breakpoint_ - 2])
                    y_breakpoint_[num_breakpoint_ - 1] = y_breakpoint_[num_breakpoint_ - 2];
                x_breakpoint_[0] = lower_bound_;
            }
        }

        /// <summary>
        /// Wraps LocalErr as a one-variable function for NumericUtil.Golden. It varies node n's
        /// value while the distance offset stays fixed, and OptimizeY passes 0 for that offset.
        /// </summary>
        public class AdaptorVaryY : NumericUtil.UnaryOperI
        {
            double x_;
            int n_;
            CalcBreakPoint was_this_;

            public AdaptorVaryY(double x, int n, CalcBreakPoint was_this)
            {
                x_ = x;
                n_ = n;
                was_this_ = was_this;
            }

            public double Func(double yy)
            {
                return was_this_.LocalErr(n_, x_, yy);
            }
        }
        /// <summary>
        /// Varies node n's distance offset while the value offset stays fixed.
        /// </summary>
        public class AdaptorVaryX : NumericUtil.UnaryOperI
        {
            double y_;
            int n_;
            CalcBreakPoint was_this_;

            public AdaptorVaryX(double y, int n, CalcBreakPoint was_this)
            {
                y_ = y;
                n_ = n;
                was_this_ = was_this;
            }

            public double Func(double xx)
            {
                return was_this_.LocalErr(n_, xx, y_);
            }
        }

    }
}
