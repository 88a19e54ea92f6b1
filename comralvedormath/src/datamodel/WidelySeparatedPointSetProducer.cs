/*
 * Builds candidate sets of points spread over the dataset's x range on a ratio scale. getSets
 * finds the smallest and largest x and places NumberPointsInEachSet targets in geometric
 * progression between them. For each target it ranks a copy of the data by RatioOfXMetric
 * distance. It then enumerates NumberToGenerate combinations, reading each counter k as a base-n
 * number whose digits pick one rank per target, and keeps only the combinations whose x strictly
 * rises. Dataset and both counts must be set before getSets.
 */
using System;
using System.Collections;

namespace com.ralvedor.math.datamodel
{
	/// <summary> Generates sets of widely separated points.
	/// 
	/// </summary>
	public class WidelySeparatedPointSetProducer
	{
		private ScalarDataset1d dataset = null;
		private int numberToGenerate = 0;
		private int numberPointsInEachSet = 0;
		
		public WidelySeparatedPointSetProducer()
		{
		}

        public ScalarDataset1d Dataset
        {
            get
            {
                return dataset;
            }

            set
            {
                dataset = value;
            }
        }


        public int NumberToGenerate
        {
            get
            {
                return numberToGenerate;
            }

            set
            {
                numberToGenerate = value;
            }
        }


        public int NumberPointsInEachSet
        {
            get
            {
                return numberPointsInEachSet;
            }

            set
            {
                numberPointsInEachSet = value;
            }
        }
		
		public ICollection getSets()
		{
			ArrayList result = new ArrayList();

			ScalarDatapoint1d[] sampleset = Dataset.getData();
			int i;
			
			double most = System.Double.MinValue;
			double least = System.Double.MaxValue;

            ScalarDatapoint1d point;
			for (i = 0; i < sampleset.Length; i++)
			{
                point = sampleset[i];
				if (point.getX() > most)
				{
                    most = point.getX();
				}
                if (point.getX() < least)
				{
                    least = point.getX();
				}
			}
			
            ScalarDatapoint1d[] mono_concs = new ScalarDatapoint1d[NumberPointsInEachSet];
			ScalarDatapoint1d[][] sortedDatapoints = new ScalarDatapoint1d[NumberPointsInEachSet][];
			// With least 1, most 100 and three points per set the ratio is 10 and the targets are
			// 1, 10, 100; this works only for positive x and at least two points per set.
			double monoConcRatio = System.Math.Pow(most / least, 1.0 / (NumberPointsInEachSet - 1));
			double monoConc = least;
			
			for (int j = 0; j < mono_concs.Length; j++)
			{
				mono_concs[j] = new DefaultScalarDatapoint1d(monoConc, 0.0);
				
				// Each target sorts its own shallow copy of the array, so the rankings do not
				// disturb one another or the dataset.
				sortedDatapoints[j] = (ScalarDatapoint1d[]) sampleset.Clone();
                RatioOfXMetric ratioOfXMetric = new RatioOfXMetric();
				DistanceToReferenceComparator comp = new DistanceToReferenceComparator(ratioOfXMetric, mono_concs[j]);
				Array.Sort(sortedDatapoints[j], comp);
                monoConc = monoConc * monoConcRatio;
			}
			
			int k, rank;
			// n is the smallest base whose power n^NumberPointsInEachSet reaches NumberToGenerate,
			// capped at the point count: 20 sets of 3 points give n = 3.
			int n = Math.Min ((int)Math.Ceiling(Math.Pow(NumberToGenerate, 1.0 / NumberPointsInEachSet)), sampleset.Length);
			for (k = 0; k < NumberToGenerate; k++)
			{
				ScalarDatapoint1d[] path = new ScalarDatapoint1d[NumberPointsInEachSet];
                for (int l = 0; l < NumberPointsInEachSet; l++)
                {
                    // Digit l of k in base n: with n = 3, k = 5 gives ranks 2, 1, 0 for l = 0, 1,
                    // 2; the cap on n keeps each rank inside the array.
                    rank = (int)Math.Floor(k / Math.Pow(n, l)) % n;
                    path[l] = sortedDatapoints[l][rank];
                }

                //validate that path's concentrations are monotonically ascending:
                int m =1;
                bool isAllGood = true;
                for (; m < NumberPointsInEachSet; m++)
                {
                    // Rejected combinations are not replaced, so the result can hold fewer than
                    // NumberToGenerate sets.
                    if (path[m - 1].getX() >= path[m].getX())
                    {
                        isAllGood = false;
                        break;
                    }
                }
                if(isAllGood)
				    result.Add(path);
			}
			
			return result;
		}
	}
}
