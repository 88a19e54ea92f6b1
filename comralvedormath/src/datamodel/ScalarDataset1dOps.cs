/*
 * Static operations over whole 1-d datasets: componentwise extremes, collapsing replicate groups
 * to their mean or median, sorting with replicate remapping, bounding-box and bound-nearest
 * lookups, grouping points by equal x, a monotonicity check and predicate filtering. Points are
 * read through getData and groups through getDataByReplicate or getReplicates. Several methods
 * build their output by cloning the input dataset and replacing its data and replicate arrays. A
 * replicate array maps each point index to the indexes of every point sharing its group; the mean
 * and median reducers rebuild it so each output point is its own group.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace com.ralvedor.math.datamodel
{
	public class ScalarDataset1dOps
	{		
		
		/// <summary>
		/// Componentwise maximum over all points, folded through ScalarDatapoint1dOps.max, so the
		/// resulting x and y may come from different points.
		/// </summary>
		public static ScalarModelpoint1d max(ScalarDataset1d dataset)
		{
			// An empty dataset is rejected before element 0 is read.
			if (dataset.getDataCount() == 0)
				throw new System.ArgumentException("The dataset passed into ScalarDataset1dOps.medianOfReplicateResponses() is null or empty.");
			

			// The clone supplies the result's type and other fields, and it is overwritten without
			// touching the dataset's own points.
			ScalarModelpoint1d result = (ScalarModelpoint1d) dataset.getData()[0].Clone();
			ScalarModelpoint1d[] datapoints = dataset.getData();
			// Starting at negative infinity lets the first point win each component; a NaN
			// coordinate makes that component NaN, since Math.Max returns NaN.
			result.setWeight( Double.NegativeInfinity );
			result.setY( Double.NegativeInfinity );
			result.setX( Double.NegativeInfinity );
			for (int i = 0; i < datapoints.Length; i++)
				ScalarDatapoint1dOps.max(result, result, datapoints[i]);
			return result;
		}


		/// <summary>The mean of the responses of replicates at dose levels.</summary>
		public static ScalarDataset1d meanOfReplicateResponses(ScalarDataset1d dataset)
		{
			if (dataset == null || dataset.getData().Length == 0)
				throw new System.ArgumentException("The dataset passed into ScalarDataset1dOps.medianOfReplicateResponses() is null or empty.");
			


			// Each group from getDataByReplicate becomes one point whose weight, x and y are plain
			// averages: weights 1 and 3, x 2 and 2, y 3 and 5 give weight 2, x 2, y 4.
			ScalarModelpoint1d[][] dataByReplicate = dataset.getDataByReplicate();

			ScalarModelpoint1d[] replicates;
			ScalarModelpoint1d[] outData = new ScalarModelpoint1d[dataByReplicate.Length];
			int[][] outReplicates = new int[dataByReplicate.Length][];
            int i, j;
			double sumResponse = 0.0;
			double sumConcentration = 0.0;
			double totalWeight = 0.0;

			for (i = 0; i < dataByReplicate.Length; i++)
			{
				replicates = dataByReplicate[i];
				
				// The sums are reset per group so groups do not leak into each other.
				sumResponse = 0.0;
				sumConcentration = 0.0;
				totalWeight = 0.0;
				for (j = 0; j < replicates.Length; j++)
				{
					totalWeight += replicates[j].getWeight();
					sumConcentration += replicates[j].getX();
					sumResponse += replicates[j].getY();	
				}
                // The group's first point supplies the type and other fields before the averages
                // overwrite weight, x and y; an empty group fails here on index 0.
                outData[i] = (ScalarModelpoint1d)replicates[0].Clone();
                outData[i].set(totalWeight / replicates.Length, sumConcentration / replicates.Length, sumResponse / replicates.Length);

				// Each averaged point is its own single-member replicate group.
				outReplicates[i] = new int[]{i};
			}

            // The clone keeps the input's other settings while both arrays are replaced.
            ScalarDataset1d outDataset = (ScalarDataset1d)dataset.Clone();
            outDataset.setData(outData);
            outDataset.setReplicates(outReplicates);
            return outDataset;
		}


		/// <summary>
		/// Collapses each replicate group to one point at its median y, with one output point and
		/// one single-member group per sample.
		/// </summary>
		public static ScalarDataset1d medianOfReplicateResponses(ScalarDataset1d dataset)
		{
			if (dataset == null || dataset.getData().Length == 0)
				throw new System.ArgumentException("The dataset passed into ScalarDataset1dOps.medianOfReplicateResponses() is null or empty.");
			


			ScalarDataset1d outDataset = (ScalarDataset1d) dataset.Clone();
			if (dataset.getDataCount() == 0)
				return outDataset ;

			// One output slot per sample; the loop reads dataByReplicate with the same count.
			ScalarModelpoint1d[] outData = new DefaultScalarModelpoint1d[dataset.getSampleCount()];
			int[][] outReplicates = new int[dataset.getSampleCount()][];
			
			int i;

			ScalarModelpoint1d[][] dataByReplicate = dataset.getDataByReplicate();
			ScalarModelpoint1d sampleDatapoint = dataset.getData()[0];
			// The y ordering comes from the first point and is used for every group.
			IComparer ycomparator = sampleDatapoint.getYComparator();
			int n;
			for (i = 0; i < dataset.getSampleCount(); i++)
			{
				ScalarModelpoint1d[] replicates = dataByReplicate[i];

				// Sorts the group array in place by y.
				Array.Sort(replicates, ycomparator);
                // For an odd count n is the middle; for an even count n is the upper middle, and y
                // and weight average replicates[n] and replicates[n-1]. Sorted y 1, 2, 5, 9 give n
                // = 2 and y 3.5, with x taken from replicates[n].
                n = replicates.Length / 2;

				// The template is the dataset's first point, not the group's, so every median
				// takes its type and other fields from that point.
				ScalarModelpoint1d median = (ScalarModelpoint1d)sampleDatapoint.Clone();
				if ((replicates.Length % 2) == 0)
					median.set(((replicates[n].getWeight() + replicates[n - 1].getWeight()) / 2.0),
						replicates[n].getX(),
						(replicates[n].getY() + replicates[n - 1].getY()) / 2.0);
				else
					median.set(replicates[n].getWeight(), replicates[n].getX(), replicates[n].getY());
				
				
				outData[i] = median;
				outReplicates[i] = new int[]{i};
			}

			outDataset.setData(outData);
			outDataset.setReplicates(outReplicates);
			
			return outDataset;
		}
		
		
		/// <summary>
		/// Componentwise minimum over all points, mirroring max with positive infinity as the
		/// start.
		/// </summary>
		public static ScalarModelpoint1d min(ScalarDataset1d dataset)
		{
			if (dataset == null || dataset.getDataCount() == 0)
				throw new System.ArgumentException("The dataset passed into ScalarDataset1dOps.medianOfReplicateResponses() is null or empty.");

			
			ScalarModelpoint1d result = (ScalarModelpoint1d) dataset.getData()[0].Clone();
			ScalarModelpoint1d[] datapoints = dataset.getData();
			result.setWeight( Double.PositiveInfinity );
			result.setY( Double.PositiveInfinity );
			result.setX( Double.PositiveInfinity );
			for (int i = 0; i < datapoints.Length; i++)
				ScalarDatapoint1dOps.min(result, result, datapoints[i]);
			return result;
		}
		
		public static ScalarDataset1d sort(ScalarDataset1d dataset, IComparer comparator)
		{
			if(dataset.getData() == null || dataset.getData().Length == 0)
				throw new System.ArgumentException("The dataset passed into ScalarDataset1dOps.medianOfReplicateResponses() is null or empty.");

			// Returns a clone whose points and replicate groups are reordered by comparator; the
			// input's arrays are read but not written.
			ScalarDataset1d sortedDataset = (ScalarDataset1d) dataset.Clone();
			// A single point needs no reordering.
			if (dataset.getData().Length == 1)
				return sortedDataset;

			// Each point is wrapped with its original index so its position can be traced after
			// sorting.
			PointWithIndex[] points = new PointWithIndex[dataset.getData().Length];
			int i;
			for (i = 0; i < points.Length; i++)
				points[i] = new PointWithIndex(dataset.getData() [i], i);
			// The comparator receives the wrappers, which are ScalarDatapoint1d instances through
			// DefaultScalarDatapoint1d, so XComparator accepts them. Array.Sort is not stable, so
			// equal points may come out in either order.
			Array.Sort(points, comparator);


			
			// Despite its name, oldIndexes[k] is the new position of original point k: y values 5,
			// 1, 3 sorted ascending give {2, 0, 1}.
			int[] oldIndexes = new int[points.Length];
			int j;
			for (j = 0; j < points.Length; j++)
				oldIndexes[points[j].getIndex()] = j;
			
			ScalarModelpoint1d[] sortedDatapoints = sortedDataset.getData();
			ScalarModelpoint1d[] datapoints = dataset.getData();
			int k;
			// The original point objects, not the wrappers, are placed at their new positions.
			for (k = 0; k < datapoints.Length; k++)
				sortedDatapoints[oldIndexes[k]] = datapoints[k];
			
			int[][] indexes = dataset.getReplicates();
			int[][] newIndexes = sortedDataset.getReplicates();
			// Each group moves to its point's new position and its member indexes are translated
			// through oldIndexes, so groups still name the same points after reordering.
			for (int m = 0; m < indexes.Length; m++)
			{
				int[] replicate = indexes[m];
				int[] newReplicate = new int[indexes[m].Length];
				indexes[m].CopyTo(newReplicate, 0);
				for (int n = 0; n < replicate.Length; n++)
					newReplicate[n] = oldIndexes[replicate[n]];
				newIndexes[oldIndexes[m]] = newReplicate;
			}
			
			return sortedDataset;
		}
		
		/// <summary>
		/// Median y over every point, ignoring replicate groups: after sorting by y it takes index
		/// floor(count/2), the upper middle for even counts, so y 1, 2, 5, 9 give 5 with no
		/// averaging.
		/// </summary>
		public static double medianOverAllResponses(ScalarDataset1d dataset)
		{
			if (dataset.getData() == null || dataset.getData().Length == 0)
				throw new System.ArgumentException("The dataset passed into ScalarDataset1dOps.medianOfReplicateResponses() is null or empty.");
			
			ScalarDataset1d sortedDataset = sort(dataset, dataset.getData()[0].getYComparator());

			int medianIndex = (int) System.Math.Floor(sortedDataset.getDataCount() / 2.0);
			double result = sortedDataset.getData()[medianIndex].getY();
			return result;
		}
		
		/// <summary>
		/// Finds the points with the smallest and largest x and y, then the points whose x and y
		/// lie nearest the midpoints of those ranges. Strict comparisons keep the first index on
		/// ties. An empty dataset leaves every index at -1, and reading points[-1] then throws.
		/// </summary>
		public static DatasetBoundingBoxInfo getBoundingBoxInfo(ScalarDataset1d dataset)
		{
			double maxResponse = System.Double.NegativeInfinity;
			double minResponse = System.Double.PositiveInfinity;
			double maxConcentration = System.Double.NegativeInfinity;
			double minConcentration = System.Double.PositiveInfinity;

			int maxResponseIndex = -1;
			int minResponseIndex = -1;
			int maxConcentrationIndex = -1;
			int minConcentrationIndex = -1;
			int midConcentrationIndex = -1;
			int midResponseIndex = -1;

			ScalarModelpoint1d[] points = dataset.getData();
			ScalarModelpoint1d point = null;
			int i;
			for (i = 0; i < points.Length; i++)
			{
				point = points[i];
				if (maxResponse < point.getY())
				{
					maxResponse = point.getY();
					maxResponseIndex = i;
				}
				if (minResponse > point.getY())
				{
					minResponse = point.getY();
					minResponseIndex = i;
				}
				
				if (maxConcentration < point.getX())
				{
					maxConcentration = point.getX();
					maxConcentrationIndex = i;
				}
				if (minConcentration > point.getX())
				{
					minConcentration = point.getX();
					minConcentrationIndex = i;
				}
			}
			
			// Midpoints are of the ranges, not data averages: x values 1, 4, 10 give 5.5, and the
			// point nearest it has x 4.
			double midResponse = (maxResponse + minResponse) / 2.0;
			double midConcentration = (maxConcentration + minConcentration) / 2.0;
			
			
			double responseDistance = System.Double.PositiveInfinity;
			double concentrationDistance = System.Double.PositiveInfinity;
			double pointResponseDistance;
			double pointConcentrationDistance;
			// The second pass is needed because the midpoints are known only after every extreme
			// is found.
			for (i = 0; i < points.Length; i++)
			{
				point = points[i];

				pointConcentrationDistance = System.Math.Abs(point.getX() - midConcentration);
				pointResponseDistance = System.Math.Abs(point.getY() - midResponse);
				
				if (responseDistance > pointResponseDistance)
				{
					responseDistance = pointResponseDistance;
					midResponseIndex = i;
				}
				
				if (concentrationDistance > pointConcentrationDistance)
				{
					concentrationDistance = pointConcentrationDistance;
					midConcentrationIndex = i;
				}
			}
			
			// Each side stores the extreme value, the point that attained it and its index; the
			// mid entries store the midpoint value, not the chosen point's own coordinate.
			DatasetBoundingBoxInfo result = new DatasetBoundingBoxInfo();
			
			result.Left = new PointPosition(minConcentration, points[minConcentrationIndex], minConcentrationIndex);
			result.Right = new PointPosition(maxConcentration, points[maxConcentrationIndex], maxConcentrationIndex);
			result.Bottom = new PointPosition(minResponse, points[minResponseIndex], minResponseIndex);
			result.Top = new PointPosition(maxResponse, points[maxResponseIndex], maxResponseIndex);
			result.MidConcentration = new PointPosition(midConcentration, points[midConcentrationIndex], midConcentrationIndex);
			result.MidResponse = new PointPosition(midResponse, points[midResponseIndex], midResponseIndex);
			
			return result;
		}
			
		/// <summary>
		/// Holds a reference value, a point and that point's index in the dataset's data array;
		/// GetExtremalBoundedResponsePoints sets index -1 and a null point when nothing qualifies.
		/// </summary>
		public class PointPosition
		{
			private double referenceValue = 0.0;
			private ScalarModelpoint1d point = null;
			private int pointIndex = -1;
			
			public PointPosition()
			{
			}
			
			public PointPosition(double referenceValue, ScalarModelpoint1d point, int pointIndex)
			{
				this.referenceValue = referenceValue;
				this.point = point;
				this.pointIndex = pointIndex;
			}
			
			public double ReferenceValue
			{
				get
				{
					return referenceValue;
				}
				
				set
				{
					referenceValue = value;
				}
			}
	
			public ScalarModelpoint1d Point
			{
				get
				{
					return point;
				}
				
				set
				{
					point = value;
				}
			}
	
			public int PointIndex
			{
				get
				{
					return pointIndex;
				}
				
				set
				{
					pointIndex = value;
				}
			}
		}
		
		/// <summary>
		/// Result of getBoundingBoxInfo: x extremes as Left and Right, y extremes as Bottom and
		/// Top, and the points nearest each range midpoint.
		/// </summary>
		public class DatasetBoundingBoxInfo
		{
			public ScalarDataset1dOps.PointPosition Left
			{
				get
				{
					return left;
				}
				
				set
				{
					left = value;
				}
			}
	

			private PointPosition left = null;
			private PointPosition top = null;
			private PointPosition right = null;
			private PointPosition bottom = null;
			private PointPosition midResponse = null;
			private PointPosition midConcentration = null;
			
			public PointPosition Top
			{
				get
				{
					return top;
				}
				
				set
				{
					top = value;
				}
			}
	
			public PointPosition Right
			{
				get
				{
					return right;
				}
				
				set
				{
					right = value;
				}
			}
	
			public PointPosition Bottom
			{
				get
				{
					return bottom;
				}
				
				set
				{
					bottom = value;
				}
			}
	
			public PointPosition MidResponse
			{
				get
				{
					return midResponse;
				}
				
				set
				{
					midResponse = value;
				}
			}
	
			public PointPosition MidConcentration
			{
				get
				{
					return midConcentration;
				}
				
				set
				{
					midConcentration = value;
				}
			}
		}
		

        /// <summary>
        /// Fills the two caller-supplied positions, which must not be null. hiBoundPoint gets the
        /// point with the largest y not above the upper bound and loBoundPoint the point with the
        /// smallest y not below the lower bound; the bounds may come in either order. With bounds
        /// 10 and 2 and y 1, 3, 8, 12, lo picks y 3 and hi picks y 8.
        /// </summary>
        public static void GetExtremalBoundedResponsePoints(ScalarDataset1d dataset, double responseBound1, double responseBound2, ScalarDataset1dOps.PointPosition hiBoundPoint, ScalarDataset1dOps.PointPosition loBoundPoint)
        {
            double hiBound = System.Math.Max(responseBound1, responseBound2);
            double loBound = System.Math.Min(responseBound1, responseBound2);


            double loDistance = double.PositiveInfinity;
            double hiDistance = double.PositiveInfinity;
            double deltaDistance_low, deltaDistance_hi, loDistance_temp, hiDistance_temp;
            int loIndex = - 1;
            int hiIndex = -1;

            ScalarModelpoint1d[] points = dataset.getData();
            ScalarModelpoint1d point = null;

            int i;
            for (i = 0; i < points.Length; i++)
            {
                point = points[i];

                deltaDistance_low = point.getY() - loBound;
                deltaDistance_hi = hiBound - point.getY();

                loDistance_temp = System.Math.Abs(deltaDistance_low);
                hiDistance_temp = System.Math.Abs(deltaDistance_hi);

                // A point exactly on a bound qualifies with distance zero; ties keep the first
                // index.
                if ( (deltaDistance_low >= 0.0) && (loDistance > loDistance_temp) )
                {
                    loDistance = loDistance_temp;
                    loIndex = i;
                }


                if ((deltaDistance_hi >= 0.0) && (hiDistance > hiDistance_temp))
                {
                    hiDistance = hiDistance_temp;
                    hiIndex = i;
                }
            }
            // When no point qualifies, the output is reset to value 0, a null point and index -1
            // rather than left as it was.
            if (hiIndex != -1)
            {
                hiBoundPoint.ReferenceValue = hiBound;
                hiBoundPoint.Point = points[hiIndex];
                hiBoundPoint.PointIndex = hiIndex;
            }
            else
            {
                hiBoundPoint.ReferenceValue = 0.0;
                hiBoundPoint.Point = null;
                hiBoundPoint.PointIndex = -1;
            }

            if (loIndex != -1)
            {
                loBoundPoint.ReferenceValue = loBound;
                loBoundPoint.Point = points[loIndex];
                loBoundPoint.PointIndex = loIndex;
            }
            else
            {
                loBoundPoint.ReferenceValue = 0.0;
                loBoundPoint.Point = null;
                loBoundPoint.PointIndex = -1;
            }
        }

		/// <summary>
		/// Groups point indexes by exactly equal x and returns, for every index, all indexes
		/// sharing its x in ascending order: x values 1, 2, 1 give {0,2}, {1}, {0,2}.
		/// </summary>
		public static int[][] ComputeReplicates(ScalarModelpoint1d[] modelPoints)
		{
			Hashtable htOfConcentrations = new Hashtable();
			double concentration;

			int i;
			for (i = 0; i < modelPoints.Length; i++)
			{
				concentration = modelPoints[i].getX();
				// Indexes are appended in increasing order, which keeps each group sorted.
				if (!htOfConcentrations.ContainsKey(concentration))
					htOfConcentrations[concentration] = new ArrayList();
				((ArrayList) htOfConcentrations[concentration]).Add(i);
			}
			
			int[][] replicatesByConcentration = new int[modelPoints.Length][];
			int m;
			double conc;
			ArrayList indexes;
			foreach (System.Object concKey in htOfConcentrations.Keys)
			{
				conc = (double)concKey;
				indexes = (ArrayList) htOfConcentrations[conc];
				foreach (int lineIndex in indexes)
				{
					// Each member gets its own copy of the group array rather than a shared one.
					replicatesByConcentration[lineIndex] = new int[indexes.Count];
					m = 0;
					foreach (int replicateIndex in indexes)
						replicatesByConcentration[lineIndex][m++] = replicateIndex;
				}
			}
			return replicatesByConcentration;
		}


		/// <summary>
		/// Averages the replicates, sorts the means by x, then requires every nonzero step in y to
		/// share the sign of the first nonzero step. Flat steps are allowed anywhere, so means 1,
		/// 1, 3, 3, 5 pass and 1, 3, 2 fail. Fewer than two means, or all equal, return true; a
		/// null or empty dataset throws through meanOfReplicateResponses.
		/// </summary>
		public static bool IsMeanOfDatasetMonotonic(ScalarDataset1d dataset)
		{
			ScalarDataset1d meanDS = ScalarDataset1dOps.meanOfReplicateResponses(dataset);
			ScalarDataset1d meanDSsortedByConcentration = ScalarDataset1dOps.sort(meanDS, new XComparator());
			ScalarModelpoint1d[] modelPts = meanDSsortedByConcentration.getData();

			
			int increaseNegDecrease = 0;
			
			bool began = false;
			double delta;
			for (int i = 0; i < modelPts.Length - 1;i++ )
			{
				delta = modelPts[i+1].getY() - modelPts[i].getY();
				if (!began)
				{
					if (delta != 0.0)
					{
						began = true;
						increaseNegDecrease = ((delta) > 0.0)?1:-1;
					}
				}
				else
				{
					if (((delta > 0.0) && (increaseNegDecrease < 0))  || ((delta < 0.0) && (increaseNegDecrease > 0)))
						return false;
				}
			}
			
			return true;
		}

        /// <summary>
        /// Builds a new DefaultScalarDataset1d holding clones of the points that pass the
        /// predicate, taken group by group in getDataByReplicate order, so the survivors of one
        /// group are contiguous. Groups with no survivors contribute nothing.
        /// </summary>
        public static ScalarDataset1d FilterDatapoints(ScalarDataset1d dataset, IScalarModelPoint1dPredicate predicate)
        {
            ScalarModelpoint1d[][] dataByReplicate = dataset.getDataByReplicate();
            ArrayList[] tempDataByReplicate = new ArrayList[dataByReplicate.Length];
            int i, j;
            int cnt = 0;
            // The first pass counts survivors so the output arrays can be sized exactly.
            for (i = 0; i < dataByReplicate.Length; i++)
            {
                tempDataByReplicate[i] = new ArrayList();
                for (j = 0; j < dataByReplicate[i].Length; j++)
                    if (predicate.Test(dataByReplicate[i][j]))
                    {
                        tempDataByReplicate[i].Add(dataByReplicate[i][j]);
                        cnt++;
                    }
            }


            ScalarDataset1d dataset_filtered = new DefaultScalarDataset1d(new DefaultScalarModelpoint1d[cnt], new int[cnt][]);
            int k = 0;
            foreach (ArrayList replicateArray in tempDataByReplicate)
            {
                int[] replicates = new int[replicateArray.Count];
                j = 0;
                foreach (ScalarModelpoint1d point in replicateArray)
                {
                    dataset_filtered.getData()[k] = (ScalarModelpoint1d)point.Clone();
                    // Every member of a group references the same replicates array, which is
                    // complete once the group's last point is written.
                    dataset_filtered.getReplicates()[k] = replicates;
                    replicates[j] = k;
                    k++;
                    j++;
                }
            }
            return dataset_filtered;
        }
	}
}
