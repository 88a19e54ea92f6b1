/*
 * Mutable holder for four doubles a, b, c and d, with copy construction, a memberwise Clone, array
 * conversion and a NaN check.
 */
using System;

namespace com.ralvedor.math.datamodel.logistic
{
	public class ABCD:System.ICloneable
	{
		private double aa = 0.0;
		private double bb = 0.0;
		private double cc = 0.0;
		private double dd = 0.0;

		public ABCD()
		{
		}

		public ABCD(double a, double b, double c, double d)
		{
			this.a = a;
			this.b = b;
			this.c = c;
			this.d = d;
		}

		public ABCD(ABCD abcd) : this(abcd.a, abcd.b, abcd.c, abcd.d)
		{
		}
			
		public object Clone()
		{
			return MemberwiseClone();
		}

		public override string ToString()
		{

			return "a(" + a + ")\nb(" + b + ")\nc(" + c + ")\nd(" + d + ")";
		}

		public double[] array
		{
			get
			{
				// Each read builds a new array in the order a, b, c, d, so changing the array does
				// not touch this object.
				return new double[]{a, b, c, d};
			}
			set
			{
				// Only indices 0 to 3 are read and extra elements are ignored. A shorter array
				// throws IndexOutOfRangeException after the earlier fields are already set.
				a = value[0];
				b = value[1];
				c = value[2];
				d = value[3];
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

		public bool NoNans()
		{
			// Only NaN fails this check; infinities pass.
			return !Double.IsNaN(a) && !Double.IsNaN(b) && !Double.IsNaN(c) && !Double.IsNaN(d);
		}
	}
}
