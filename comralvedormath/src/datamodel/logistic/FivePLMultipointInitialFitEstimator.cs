/*
 * For each input a, d pair, tries many five-point subsets of the data and solves a 5PL fit through
 * each. The fit with the lowest sse under the model's minimizable is kept.
 * WidelySeparatedPointSetProducer supplies NumberOfTrials subsets. Subsets whose x values are not
 * monotone are skipped, and so are solutions containing NaN. Estimate has no catch, so a missing
 * or non-double "a" or "d" propagates to the caller.
 */
using System.Collections;
using com.ralvedor.math.minimize;
using com.ralvedor.math.function;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// Summary description for FivePLMultipointInitialFitEstimator.
	/// </summary>
	public class FivePLMultipointInitialFitEstimator : LogisticEstimatorBase
	{
		/// <summary>
		/// Holds the best candidate found so far, with its sse; ToString prints only a to d.
		/// </summary>
		private class ABCDGSSE
		{
			public ABCDGSSE() 
			{
			}

			public ABCDGSSE(ABCDG abcdg, double sse)
			{
				this.abcdg = abcdg;
				this.sse = sse;
			}

			public ABCDGSSE(ABCDGSSE abcdgsse)
			{
				this.abcdg = abcdgsse.abcdg;
				this.sse = abcdgsse.sse;
			}

			public override string ToString()
			{
				return "(" + abcdg.a + ", " + abcdg.b + ", " + abcdg.c + ", " + abcdg.d + ") : " + sse;
			}

			private ABCDG	m_abcdg = null;
			private double	m_sse = 0;

			public ABCDG abcdg
			{
				get
				{
					return m_abcdg;
				}
				set
				{
					m_abcdg = value;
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

		/// <summary>
		/// Number of five-point subsets requested for each a, d pair.
		/// </summary>
		private int numberOfTrials = 20;

		public override IList Requires
		{
			get
			{
				return new string[] { "a" , "d" };
			}
		}

		public override IList Produces
		{
			get
			{
				return new string[] { "a", "b", "c", "d", "g" , "sse"};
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
				ABCDGSSE best = EstimateParameters(ad);
				// abcdg is still null when no subset gave a solution without NaN, and that input
				// then adds nothing.
				if (best.abcdg != null)
				{
					EstimatorParameterSet y = new EstimatorParameterSet();

					y["a"] = best.abcdg.a;
					y["b"] = best.abcdg.b;
					y["c"] = best.abcdg.c;
					y["d"] = best.abcdg.d;
					y["g"] = best.abcdg.g;
					y["sse"] = best.sse;
				
					results.Add(y);
				}
			}

			return results;
		}

		private ABCDGSSE EstimateParameters(AD adEstimate)
		{
			SingleDatasetScalarModel1d model = (SingleDatasetScalarModel1d)Model;
			MinimizableNd m = model.getMinimizable();
			WidelySeparatedPointSetProducer producer = new WidelySeparatedPointSetProducer();
			producer.Dataset = model.getData();
			producer.NumberPointsInEachSet = 5;
			producer.NumberToGenerate = NumberOfTrials;
			ICollection sets = producer.getSets();

			FivePLSolver s = new FivePLSolver();
				
			double sse;
			ABCDG abcdg;
			ABCDGSSE best = new ABCDGSSE();
			// The starting sse of double.MaxValue means the first solution found is accepted
			// unless its sse is NaN or itself double.MaxValue.
			best.sse = double.MaxValue;

			foreach (ScalarDatapoint1d[] tuple in sets)
			{
				if (IsTupleGood(tuple))
				{
					try
					{
						// A solver exception skips only this tuple.
						abcdg = s.GetABCDGGivenFivePoints(adEstimate, tuple[0], tuple[1], tuple[2], tuple[3], tuple[4]);
						if (AbcdgIsGood(abcdg))
						{
							sse = m.f(abcdg.array);
							if (best == null || sse < best.sse)
							{
								best.abcdg = abcdg;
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
		/// Accepts a tuple whose x values, ignoring equal neighbours, run in one direction. A tuple
		/// that rises then falls, or falls then rises, is rejected.
		/// </summary>
		private bool IsTupleGood(ScalarDatapoint1d[] tuple)
		{
			LogisticSlope tupleSlope;
			int i = 1;
			tupleSlope = LogisticSlope.Unknown;
			// Example: x = 1, 2, 2, 3, 1 rises, ignores the equal pair, rises, then falls, so it
			// is rejected. A tuple of one point is accepted.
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
	
		private bool AbcdgIsGood(ABCDG abcdg)
		{
			return abcdg.NoNans();
		}
	}
}
