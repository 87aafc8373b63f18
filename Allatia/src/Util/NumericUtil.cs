using ALLATIA.Util;
using System;


namespace ALLATIA.Util
{
    public class NumericUtil
    {

        /// <summary>
        /// Return smallest power of 2 that is >= number.
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static uint NextLargestPowerOf2(uint v)
        {
            // Decrementing first makes an exact power map to itself. The shifts then copy the
            // highest set bit into every lower bit. For 5: 4 (100) becomes 7 (111), then 8. For 8:
            // 7 stays 7, then 8. Zero wraps to uint.MaxValue and back to 0, and inputs above 2^31
            // also give 0.
            v--;
            v |= v >> 1;
            v |= v >> 2;
            v |= v >> 4;
            v |= v >> 8;
            v |= v >> 16;
            v++;
            return v;
        }

        public static decimal Clamp(decimal value, decimal min, decimal max)
        {
            // Max is applied before min, so when min > max the result is always min.
            decimal result = Math.Min(value, max);
            result = Math.Max(result, min);
            return result;
        }
        public static double Clamp(double value, double min, double max)
        {
            double result = Math.Min(value, max);
            result = Math.Max(result, min);
            return result;
        }
        public static float Clamp(float value, float min, float max)
        {
            float result = Math.Min(value, max);
            result = Math.Max(result, min);
            return result;
        }
        public static int Clamp(int value, int min, int max)
        {
            int result = Math.Min(value, max);
            result = Math.Max(result, min);
            return result;
        }

        public static Decimal ClampDouble(double value)
        {
            // ±1e28 keeps the cast inside decimal's range of about ±7.9e28. A double beyond that
            // range throws OverflowException on conversion.
            double dMaxVal = 1.0E+28;
            double dMinVal = -1.0E+28;

            double result = Math.Min(value, dMaxVal);
            result = Math.Max(result, dMinVal);
            return (Decimal)result;
        }

        public static int Mod(int x, int m)
        {
            // C# % takes the sign of x. Adding m once maps the result into [0, m), so Mod(-7, 3)
            // gives -1 + 3 = 2. If m is zero, this throws DivideByZeroException.
            int retval = x % m;
            if (retval >= 0)
                return retval;
            return retval + m;
        }
        public static uint Mod(uint x, uint m)
        {
            int retval = (int)x % (int)m;
            if (retval >= 0)
                return (uint)retval;
            return (uint)(retval + (int)m);
        }

        // This interface must be implemented to call Golden.
        public interface UnaryOperI
        {
            double Func(double val);
        }

        static double DoubleTypeAbs(double a)
        {
            return (a >= 0 ? a : -a);
        }

        static void ShiftArgumentsLeft2(
            ref double a,
            ref double b,
            double c)
        {
            a = b;
            b = c;
        }

        static void ShiftArgumentsLeft3(
            ref double a,
            ref double b,
            ref double c,
            double d)
        {
            a = b;
            b = c;
            c = d;
        }

        /// <summary>
        /// Golden-section search. It assumes bx lies between ax and cx and that f(bx) is below both
        /// ends; this is not checked. It returns the lowest f found and writes its x to xmin.
        /// 0.381966 is 1 - 0.618034.
        /// </summary>
        public static double Golden(
            double ax, double bx, double cx,
            UnaryOperI func_1d, double tol, ref double xmin)
        {
            double y1 = 0;
            double y2 = 0;
            double x1 = 0;
            double x2 = 0;

            double c = ax;
            double r = cx;
            // The first interior probe goes into the larger of the two segments around bx.
            if (DoubleTypeAbs(cx - bx) > DoubleTypeAbs(bx - ax))
            {
                x1 = bx;
                x2 = bx + (0.38196600999999997 * (cx - bx));
            }
            else
            {
                x2 = bx;
                x1 = bx - (0.38196600999999997 * (bx - ax));
            }
            y1 = func_1d.Func(x1);
            y2 = func_1d.Func(x2);
            // Stops once the bracket width falls below tol scaled by the probe magnitudes. The
            // extra tol term keeps the threshold above zero when both probes are near 0.
            while (DoubleTypeAbs(r - c) > (tol * (tol + DoubleTypeAbs(x1) + DoubleTypeAbs(x2))))
            {
                // The outer segment beyond the worse probe is dropped, the better probe is kept,
                // and f is evaluated once per iteration.
                if (y2 < y1)
                {
                    ShiftArgumentsLeft3(ref c, ref x1, ref x2, (0.61803399 * x2) + (0.38196600999999997 * r));
                    ShiftArgumentsLeft2(ref y1, ref y2, func_1d.Func(x2));
                }
                else
                {
                    ShiftArgumentsLeft3(ref r, ref x2, ref x1, (0.61803399 * x1) + (0.38196600999999997 * c));
                    ShiftArgumentsLeft2(ref y2, ref y1, func_1d.Func(x1));
                }
            }

            if (y1 < y2)
            {
                xmin = x1;
                return y1;
            }
            else
            {
                xmin = x2;
                return y2;
            }
        }
    }
}
