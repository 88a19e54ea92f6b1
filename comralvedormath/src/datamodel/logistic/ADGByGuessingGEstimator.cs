/*
 * Expands each input a, d pair into a spread of g guesses. The first guess is g = 1. Then
 * GCountLessThanOne values fall geometrically to GLo, and GCountGreaterThanOne values rise
 * geometrically to GHi. With the defaults, each input yields 1 + 4 + 4 = 9 sets.
 */
using System;
using System.Collections;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// Summary description for ADGByGuessingGEstimator.
	/// </summary>
	public class ADGByGuessingGEstimator : CrmEstimatorBase
	{
		/// <summary>
		/// Number of g values emitted above 1; the last of them equals GHi.
		/// </summary>
		private int m_gCountGreaterThanOne;
		private int m_gCountLessThanOne;
		/// <summary>
		/// Upper and lower end of the geometric g ranges, reached exactly on the last step of each
		/// loop.
		/// </summary>
		private double m_gHi;
		private double m_gLo;

		public ADGByGuessingGEstimator()
		{
			// Defaults give g steps of 10^(1/4) upward and 0.1^(1/4) downward.
			this.GCountGreaterThanOne = 4;
			this.GCountLessThanOne = 4;
			this.GHi = 10.0;
			this.GLo = 0.1;
		}

		public int GCountGreaterThanOne
		{
			get
			{
				return this.m_gCountGreaterThanOne;
			}
			set
			{
				this.m_gCountGreaterThanOne = value;
			}
		}

		public int GCountLessThanOne
		{
			get
			{
				return this.m_gCountLessThanOne;
			}
			set
			{
				this.m_gCountLessThanOne = value;
			}
		}

		public double GHi
		{
			get
			{
				return this.m_gHi;
			}
			set
			{
				this.m_gHi = value;
			}
		}

		public double GLo
		{
			get
			{
				return this.m_gLo;
			}
			set
			{
				this.m_gLo = value;
			}
		}

		public override IList Requires
		{
			get
			{
				return new string[] { "a", "d" };
			}
		}

		public override IList Produces
		{
			get
			{
				return new string[] { "a", "d", "g" };
			}
		}

		public override IList Estimate()
		{
			ArrayList results = new ArrayList();

			try
			{
				foreach (IEstimatorParameterSet set in Inputs)
				{
					// Both values are unboxed as double, so the input must hold boxed doubles
					// under "a" and "d" or the catch ends the run.
					AD ad = new AD((double)set["a"], (double)set["d"]);
					ADG withOne = new ADG(ad.a, ad.d, 1.0);
					EstimatorParameterSet x = new EstimatorParameterSet();
					x["a"] = withOne.a;
					x["d"] = withOne.d;
					x["g"] = withOne.g;
					results.Add(x);

					double thisG;
					double gMultFactor;
					int i;

					// Each step multiplies by GLo^(1/count), so the count-th value is GLo.
					// Example: GLo = 0.1 and count 4 give a factor of about 0.562 and g of about
					// 0.562, 0.316, 0.178 and 0.1. A count of zero or less emits nothing.
					gMultFactor = Math.Pow(GLo, 1.0 / GCountLessThanOne);
					for (i = 0, thisG = gMultFactor; i < GCountLessThanOne; i++, thisG *= gMultFactor)
					{
						ADG good = new ADG(ad.a, ad.d, thisG);
						EstimatorParameterSet y = new EstimatorParameterSet();
						y["a"] = good.a;
						y["d"] = good.d;
						y["g"] = good.g;
						results.Add(y);
					}

					gMultFactor = Math.Pow(GHi, 1.0 / GCountGreaterThanOne);
					for (i = 0, thisG = gMultFactor; i < GCountGreaterThanOne; i++, thisG *= gMultFactor)
					{
						ADG good = new ADG(ad.a, ad.d, thisG);
						EstimatorParameterSet y = new EstimatorParameterSet();
						y["a"] = good.a;
						y["d"] = good.d;
						y["g"] = good.g;
						results.Add(y);
					}
				}
			}
			catch
			{
			}
			return results;
		}
	}
}
