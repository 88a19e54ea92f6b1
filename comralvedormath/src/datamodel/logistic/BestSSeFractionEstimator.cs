/*
 * Sorts the input sets by ascending "sse" and keeps the best Fraction of them. If any step throws,
 * it returns the Inputs list itself, unsorted and unfiltered.
 */
using System;
using System.Collections;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// Summary description for BestSSeFractionEstimator.
	/// </summary>
	public class BestSSeFractionEstimator : LogisticEstimatorBase
	{
		public override IList Requires
		{
			get
			{
				return new string[] {"sse", "other"};
			}
		}

		public override IList Produces
		{
			get
			{
				return new string[] {"sse", "other"};
			}
		}
	
		public double Fraction
		{
			get
			{
				return this.fraction;
			}
			set
			{
				this.fraction = value;
			}
		}

		/// <summary>
		/// Share of inputs to keep, 0.2 by default; values outside 0 to 1 are clamped through the
		/// count.
		/// </summary>
		private double fraction = 0.2;

		public override IList Estimate()
		{
			ArrayList results = new ArrayList();

			try
			{
				IEstimatorParameterSet[] sets = new IEstimatorParameterSet[Inputs.Count];
				Inputs.CopyTo(sets, 0);
				Array.Sort(sets, new SseComparator());

				// Math.Round rounds halves to even. Example: 11 inputs at 0.7 give 7.7, so 8 are
				// kept; 5 inputs at 0.5 give 2.5, so 2 are kept.
				int count = (int)Math.Round(Inputs.Count * Fraction);
				count = Math.Max(0, Math.Min(count, Inputs.Count));
				for (int i = 0; i < count; i++)
					results.Add(sets[i]);
			}
			catch
			{
				return Inputs;
			}

			return results;
		}

		public class SseComparator : IComparer
		{
			/// <summary>
			/// Sorts ascending by "sse". A NaN compares as equal to anything, so its position after
			/// sorting is not determined.
			/// </summary>
			public virtual int Compare(object o1, object o2)
			{
				IEstimatorParameterSet et1 = (IEstimatorParameterSet)o1;
				IEstimatorParameterSet et2 = (IEstimatorParameterSet)o2;

				double d1 = (double)et1["sse"];
				double d2 = (double)et2["sse"];

				if (d1 < d2)
					return -1;
				else if (d1 > d2)
					return 1;
				else
					return 0;
			}
		}
	}
}
