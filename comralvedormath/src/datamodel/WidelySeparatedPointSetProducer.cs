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
			int index_most = 0;
			int index_least = 0;
			
			double most = System.Double.MinValue;
			double least = System.Double.MaxValue;

            ScalarDatapoint1d obj_point;
            ScalarDatapoint1d obj_most = null;
            ScalarDatapoint1d obj_least = null;
			for (i = 0; i < sampleset.Length; i++)
			{
                obj_point = sampleset[i];
				if (obj_point.getX() > most)
				{
                    most = obj_point.getX();
					index_most = i;
                    obj_most = obj_point;
				}
                if (obj_point.getX() < least)
				{
                    least = obj_point.getX();
					index_least = i;
                    obj_least = obj_point;
				}
			}
			
            ScalarDatapoint1d[] mono_concs = new ScalarDatapoint1d[NumberPointsInEachSet];
			ScalarDatapoint1d[][] sortedDatapoints = new ScalarDatapoint1d[NumberPointsInEachSet][];
			int[] mono_counters = new int[NumberPointsInEachSet];
			// Reference concentrations step by a fixed ratio from least to most; from 1 to 100
			// with 3 points they are 1, 10, 100.
			double monoConcRatio = System.Math.Pow(most / least, 1.0 / (NumberPointsInEachSet - 1));
			double monoConc = least;
			
			for (int j = 0; j < mono_concs.Length; j++)
			{
				mono_counters[j] = 0;
				mono_concs[j] = new DefaultScalarDatapoint1d(monoConc, 0.0);
				
				// For each reference, the points are ranked by how close their concentration ratio
				// is to it.
				sortedDatapoints[j] = (ScalarDatapoint1d[]) sampleset.Clone();
                RatioOfXMetric ratioOfXMetric = new RatioOfXMetric();
				DistanceToReferenceComparator comp = new DistanceToReferenceComparator(ratioOfXMetric, mono_concs[j]);
				Array.Sort(sortedDatapoints[j], comp);
                monoConc = monoConc * monoConcRatio;
			}
			
			int k, num;
			// n is the smallest count per position whose n-th power of set size covers the number
			// requested, capped by the point count.
			int n = Math.Min ((int)Math.Ceiling(Math.Pow(NumberToGenerate, 1.0 / NumberPointsInEachSet)), sampleset.Length);
			for (k = 0; k < NumberToGenerate; k++)
			{
				ScalarDatapoint1d[] path = new ScalarDatapoint1d[NumberPointsInEachSet];
                for (int l = 0; l < NumberPointsInEachSet; l++)
                {
                    // Reads k as a base-n number, so each digit picks a candidate rank for one
                    // position.
                    num = (int)Math.Floor(k / Math.Pow(n, l)) % n;
                    path[l] = sortedDatapoints[l][num];
                }

                //validate that path's concentrations are monotonically ascending:
                int m =1;
                bool isAllGood = true;
                for (; m < NumberPointsInEachSet; m++)
                {
                    // Sets with repeated or descending concentrations are dropped, so fewer sets
                    // than requested can come back.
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
