/*
 * Minimal complex number with mutable real and imaginary parts; addition builds a new instance and
 * leaves both operands unchanged.
 */
namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    public class Complex
    {
        private double real;
        private double imaginary;

        public Complex(double aa, double bb)
        {
            real = aa;
            imaginary = bb;
        }

        public double Real
        {
            get
            {
                return real;
            }

            set
            {
                real = value;
            }
        }

        public double Imaginary
        {
            get
            {
                return imaginary;
            }

            set
            {
                imaginary = value;
            }
        }

        public static Complex operator +(Complex c1, Complex c2)
        {
            return new Complex(c1.real + c2.real, c1.imaginary + c2.imaginary);
        }
    }
}
