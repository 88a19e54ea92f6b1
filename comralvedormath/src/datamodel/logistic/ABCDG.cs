/*
 * Mutable holder for five doubles a, b, c, d and g. It can also be read or written as an ABCD (the
 * first four) or as an AD (a and d), and it offers array conversion and a NaN check.
 */
using System;
using com.ralvedor.math.function;

namespace com.ralvedor.math.datamodel.logistic
{
	public class ABCDG
	{
		private double aa = 0.0;
		private double bb = 0.0;
		private double cc = 0.0;
		private double dd = 0.0;
		private double gg = 0.0;

		public ABCDG()
		{
		}

		public ABCDG(double a, double b, double c, double d, double g)
		{
			this.a = a;
			this.b = b;
			this.c = c;
			this.d = d;
			this.g = g;
		}

		public override string ToString()
		{
			return "(" + a + ", " + b + ", " + c + ", " + d + ", " + g + ")";
		}

		public double[] array
		{
			get
			{
				// The order is a, b, c, d, g, and a new array is built on each read. The setter
				// needs at least five elements.
				return new double[]{a, b, c, d, g};
			}
			set
			{
				a = value[0];
				b = value[1];
				c = value[2];
				d = value[3];
				g = value[4];
			}
		}

		public double a
		{
			get
			{
				return aa;
			}
			set
			{
				aa = value;
			}
		}

		public double b
		{
			get
			{
				return bb;
			}
			set
			{
				bb = value;
			}
		}

		public double c
		{
			get
			{
				return cc;
			}
			set
			{
				cc = value;
			}
		}

		public double d
		{
			get
			{
				return dd;
			}
			set
			{
				dd = value;
			}
		}

		public double g
		{
			get
			{
				return gg;
			}
			set
			{
				gg = value;
			}
		}

		public ABCD abcd
		{
			get
			{
				// This returns a copy, so setting fields on it leaves this object unchanged. The
				// setter copies four values and leaves g alone.
				return new ABCD(a, b, c, d);
			}
			set
			{
				a = value.a;
				b = value.b;
				c = value.c;
				d = value.d;
			}
		}

		public AD ad
		{
			get
			{
				// The same copy rule applies: only a and d are exchanged, and b, c and g keep
				// their values.
				return new AD(a, d);
			}
			set
			{
				a = value.a;
				d = value.d;
			}
		}

		public bool NoNans()
		{
			return !Double.IsNaN(a) && !Double.IsNaN(b) && !Double.IsNaN(c) && !Double.IsNaN(d) && !Double.IsNaN(g);
		}
	}
}
