/*
 * The four-parameter counterpart of the multipoint fit. For each input a, d pair, it solves a 4PL
 * curve through each four-point subset from WidelySeparatedPointSetProducer and keeps the
 * lowest-sse solution. Only subsets with monotone x are tried, and only NaN-free results are kept.
 * Each emitted set holds a, b, c, d and sse. Estimate has no catch, so bad input values propagate.
 */
using System;
using System.Collections;
using com.ralvedor.math.minimize;
using com.ralvedor.math.function;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// Summary description for FourPLMultipointInitialFitEstimator.
	/// </summary>
	public class FourPLMultipointInitialFitEstimator : LogisticEstimatorBase
	{
		/// <summary>
		/// Best candidate holder; it stores its own clone of each ABCD it is given.
		/// </summary>
		private class ABCDSSE : ICloneable
		{
			public ABCDSSE()
			{
			}

			public ABCDSSE(ABCD abcd, double sse)
			{
				this.abcd = abcd;
				this.sse = sse;
			}

			public ABCDSSE(ABCDSSE abcdsse)
			{
				this.abcd = abcdsse.abcd;
				this.sse = abcdsse.sse;
			}

			public object Clone()
			{
				// MemberwiseClone shares the ABCD reference, so assigning it through the setter
				// replaces it with a fresh clone.
				ABCDSSE copy = (ABCDSSE)MemberwiseClone();

				copy.abcd = abcd;
				
				return copy;
			}
			
			public override string ToString()
			{
				return "(" + abcd.a + ", " + abcd.b + ", " + abcd.c + ", " + abcd.d + ") : " + sse;
			}
			
			private ABCD	m_abcd = null;
			private double	m_sse = 0;

			public ABCD abcd
			{
				get
				{
					return m_abcd;
				}
				set
				{
					// Cloning keeps the stored best apart from the object the solver returned. A
					// null value throws here because Clone is called on it.
					m_abcd = (ABCD)value.Clone();
				}
			}

			public double sse
			{
				get
				{
					return m_sse;
				}
				set
				{
					m_sse = value;
				}
			}
		}

		private int numberOfTrials = 20;

		public override IList Requires
		{
			get
			{
				return new string[] { "a" , "d" };
			}
		}

		public override IList	Produces
		{
			get
			{
				return new string[] { "a", "b", "c", "d", "g" };
			}
		}
	
		public int NumberOfTrials
		{
			get
			{
				return numberOfTrials;
			}
			set
			{
				numberOfTrials = value;
			}
		}
	
		public override IList Estimate()
		{
			ArrayList results = new ArrayList();

			foreach (IEstimatorParameterSet set in Inputs)
			{
				double a = (double)set["a"];
				double d = (double)set["d"];
				AD ad = new AD(a, d);
				ABCDSSE best = EstimateParameters(ad);
				// abcd stays null when no tuple gave a NaN-free solution, and the pair is then
				// dropped.
				if (best.abcd != null)
				{
					EstimatorParameterSet y = new EstimatorParameterSet();

					y["a"] = best.abcd.a;
					y["b"] = best.abcd.b;
					y["c"] = best.abcd.c;
					y["d"] = best.abcd.d;
					y["sse"] = best.sse;
				
					results.Add(y);
				}
			}

			return results;
		}

		private ABCDSSE EstimateParameters(AD adEstimate)
		{
			SingleDatasetScalarModel1d model = (SingleDatasetScalarModel1d)Model;
			MinimizableNd m = model.getMinimizable();
			WidelySeparatedPointSetProducer producer = new WidelySeparatedPointSetProducer();
			producer.Dataset = model.getData();
			producer.NumberPointsInEachSet = 4;
			producer.NumberToGenerate = NumberOfTrials;
			ICollection sets = producer.getSets();

			FourPLSolver s = new FourPLSolver();
				
			double sse;
			ABCD abcd;
			ABCDSSE best = new ABCDSSE();
			// A first solution is accepted whenever its sse is below double.MaxValue.
			best.sse = double.MaxValue;

			foreach (ScalarDatapoint1d[] tuple in sets)
			{
				if (IsTupleGood(tuple))
				{
					try
					{
						// Exceptions from the solver discard only this tuple.
						abcd = s.GetABCDGivenFourPoints(adEstimate, tuple[0], tuple[1], tuple[2], tuple[3]);
						if (AbcdIsGood(abcd))
						{
							sse = m.f(abcd.array);
							if (best == null || sse < best.sse)
							{
								best.abcd = abcd;
								best.sse = sse;
							}
						}
					}
					catch
					{
					}
				}
			}
			return best;
		}
	
		/// <summary>
		/// Accepts only tuples whose x values, ignoring equal neighbours, run in one direction; a
		/// step in the other direction rejects it.
		/// </summary>
		private bool IsTupleGood(ScalarDatapoint1d[] tuple)
		{
			LogisticSlope tupleSlope;
			int i = 1;
			tupleSlope = LogisticSlope.Unknown;
			// Example: x = 5, 4, 4, 2 falls, skips the tie and falls again, so it is accepted; 5,
			// 4, 6, 2 is rejected at the rise from 4 to 6.
			for(; i < tuple.Length; i++)
			{
				if (tuple[i-1].getX() < tuple[i].getX())
				{
					switch(tupleSlope)
					{
						case LogisticSlope.Up:
							break;
						case LogisticSlope.Down:
							return false;
						case LogisticSlope.Unknown:
							break;
					}
					tupleSlope = LogisticSlope.Up;
				}
				else
				if (tuple[i-1].getX() > tuple[i].getX())
				{
					switch(tupleSlope)
					{
						case LogisticSlope.Up:
							return false;
						case LogisticSlope.Down:
							break;
						case LogisticSlope.Unknown:
							break;
					}
					tupleSlope = LogisticSlope.Down;
				}
			}
			return true;
		}
	
		private bool AbcdIsGood(ABCD abcd)
		{
			return abcd.NoNans();
		}
	}
}
