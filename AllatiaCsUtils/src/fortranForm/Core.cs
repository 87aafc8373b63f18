using System;

namespace fortranForm
{
    /// <summary>The Fortran engine's Gaussian random variable and its call counter.</summary>
    public static class Core
    {
        private static readonly Random random = new Random(1);
        private static int gaussianCounter;

        /// <summary>Zero-mean normal sample with the given variance; each call counts once.</summary>
        public static float gaussian_rv(float variance)
        {
            gaussianCounter++;
            double u1 = 1.0 - random.NextDouble();
            double u2 = random.NextDouble();
            double z = Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Cos(2.0 * Math.PI * u2);
            return (float)(z * Math.Sqrt(variance));
        }

        public static int getGaussianCounter()
        {
            return gaussianCounter;
        }
    }
}
