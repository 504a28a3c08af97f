using System;

namespace ZallaRo
{
    /// <summary>
    /// Complex is a class that represents complex numbers
    /// </summary>
	public class Complex
	{
        /// <summary>
        /// The real coordinate (x) of the Complex number.
        /// </summary>
		public double re;				//x

		/// <summary>
        /// The imaginary coordinate (y) of the Complex number.
        /// </summary>
        public double im;				//y
     
		/// <summary>
        /// Initializes a new instance of the <see cref="Complex"/> class.
        /// </summary>
        public Complex()			//		x+yI
		{
            // Zero in both parts, so Mag, MagSq and Arg all return 0 for a default instance.
            re = 0;
            im = 0;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Complex"/> class.
        /// </summary>
        /// <param name="real">The real coordinate (x) of the complex number.</param>
        /// <param name="imaginary">The imaginary coordinate (y) of the complex number.</param>
		public Complex(double real, double imaginary)
		{
			re = real;
			im = imaginary;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Complex"/> class.
        /// </summary>
        /// <param name="real">The real coordinate (x) of the Complex number.</param>
		public Complex(double real)
		{
			// A purely real value; Arg is 0 for positive real and pi for negative real.
			re =real;
			im = 0;
		}

        /// <summary>
        /// Gets the magnitude (absolute value) of the Complex number.
        /// </summary>
		public double Mag			//Returns magnitude of
		{							//the complex number
			// Math.Sqrt of the sum of squares; for 3+4i this gives 5.
			get{ return Math.Sqrt(re*re+im*im);	}
		}

        /// <summary>
        /// Gets the squared magnitude (absolute value) of the Complex number.
        /// </summary>
		public double MagSq			//Returns magnitude SQUARED of
		{							//the complex number
			// Skips the square root, so it is cheaper when only comparing sizes; for 3+4i this
			// gives 25.
			get{ return (re*re+im*im);	 }
		}

        /// <summary>
        /// Gets the argument angle (phi) in radians of the complex number.
        /// </summary>
		public double Arg			//Returns argument angle
		{							//in radians of the
			// Atan2 keeps the quadrant, giving a result in -pi..pi; -1+0i gives pi and 0+0i gives
			// 0.
			get{ return Math.Atan2(im, re);	}	//Complex number
		}


        /// <summary>
        /// Performs the + operation on two complex numbers.
        /// </summary>
        /// <param name="c1">The c1 parameter.</param>
        /// <param name="c2">The c2 parameter.</param>
        /// <returns>Resulting complex number.</returns>
		public static Complex operator +(Complex c1, Complex c2) // overload +
		{
			// Every operator returns a new instance, so the operands are left unchanged.
			return new Complex(c1.re + c2.re, c1.im +c2.im);
		}

        /// <summary>
        /// Performs the - operation on two complex numbers.
        /// </summary>
        /// <param name="c1">The c1 parameter.</param>
        /// <param name="c2">The c2 parameter.</param>
        /// <returns>Resulting complex number.</returns>
		public static Complex operator -(Complex c1, Complex c2) //overload -
		{
			return new Complex(c1.re - c2.re, c1.im - c2.im);
		}

        /// <summary>
        /// Performs the * operation on two complex numbers.
        /// </summary>
        /// <param name="c1">The c1 parameter.</param>
        /// <param name="c2">The c2 parameter.</param>
        /// <returns>Resulting complex number.</returns>
        public static Complex operator *(Complex c1, Complex c2) 
		{
			// (a+bi)(c+di) = (ac-bd) + (ad+bc)i; for example (1+2i)(3+4i) = -5+10i.
			return new Complex(( (c1.re*c2.re) - (c1.im * c2.im)),              //overload *
				               (  (c1.re*c2.im) + (c2.re  * c1.im) )     );
		}

        /// <summary>
        /// Performs the / operation on two complex numbers.
        /// </summary>
        /// <param name="c1">The c1 parameter.</param>
        /// <param name="c2">The c2 parameter.</param>
        /// <returns>Resulting complex number.</returns>
        public static Complex operator /(Complex c1, Complex c2)		//overload /
		{
			Complex x = _Div(c1, c2);
			return x;
		}
        /// <summary>
        /// Performs the / operation on a complex number and a double.
        /// </summary>
        /// <param name="c1">The c1 parameter.</param>
        /// <param name="d">The d parameter.</param>
        /// <returns>Resulting complex number.</returns>
		public static Complex operator /(Complex c1, double d)		//overload double division
		{
			// Scales both parts; a d of zero yields infinities or NaN, not an exception.
			return new Complex(c1.re / d, c1.im / d);
		}

        /// <summary>
        /// Calculates the division of two complex numbers
        /// </summary>
        /// <param name="a">The a parameter.</param>
        /// <param name="b">The b parameter.</param>
        /// <returns>Resulting complex number.</returns>
        public static Complex _Div(Complex a, Complex b)
		{
			// Multiplying by the conjugate of b makes the denominator real: (a*conj b)/(|b|^2).
			Complex x = a * Conjugate(b);	//(a * b*) / (b *b*)
			// b*conj(b) has a zero imaginary part, so only its real part, |b|^2, is used next.
			Complex y = b * Conjugate(b);
			double yr = y.re;
			// A zero b makes yr zero, so both parts become NaN or infinity. For (1+2i)/(3+4i):
			// x=11+2i, yr=25, result 0.44+0.08i.
			x.re = x.re / yr;
			x.im = x.im / yr;
			
			return x;
		}

        /// <summary>
        /// Calculates the conjugate of a complex number.
        /// </summary>
        /// <param name="c1">The c1 parameter.</param>
        /// <returns>Resulting complex number.</returns>
		public static Complex Conjugate(Complex c1)
		{
			return new Complex(c1.re, -c1.im);
		}

        /// <summary>
        /// Creates a complex number from polar coordinates.
        /// </summary>
        /// <param name="r">The r.</param>
        /// <param name="phi">The phi.</param>
		public static Complex FromPolar(double r, double phi)
		{
			// r is not checked for sign; a negative r gives the point opposite phi.
			return new Complex( r * Math.Cos(phi), r * Math.Sin(phi) );
		}

        /// <summary>
        /// Converts to a readable string representing the coordinates of a complex number
        /// </summary>
		public override string ToString()
		{
			// Negative imaginary parts print as "1 + -2i", because the sign is not folded into the
			// plus.
			return string.Format("{0} + {1}i", re, im);

		}
    }
}
