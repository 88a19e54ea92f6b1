/*
 * Decides whether the responses rise or fall with x. The data is sorted by x, and the points above
 * the median response are counted in the low-x half and in the high-x half. The result is always a
 * list with one set whose "slope" is Up, Down or Unknown. An empty dataset throws
 * LogisticModelException.
 */
using System;
using System.Collections;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// Summary description for LogisticSlopeEstimator.
	/// </summary>
	public class LogisticSlopeEstimator : LogisticEstimatorBase
	{
		public override IList Requires
		{
			get
			{
				return new string[] { };
			}
		}

		public override IList Produces
		{
			get
			{
				return new string[] { "slope" };
			}
		}

		public override IList Estimate()
		{
			ArrayList results = new ArrayList();

			SingleDatasetScalarModel1d model = (SingleDatasetScalarModel1d)Model;
			ScalarDataset1d d = model.getData();
			if ( d.getDataCount() == 0 )
			throw new LogisticModelException("Can't determine the sign of b because the dataset is empty.");

			double medianResponse = ScalarDataset1dOps.medianOverAllResponses(d);
			// The x comparator comes from the first point, so the dataset must be non-empty; the
			// check above ensures this.
			ScalarDataset1d sortedSet = ScalarDataset1dOps.sort(d, d.getData()[0].getXComparator() );
			int pointIndex;
			int numberOfPointsAboveA = 0;
			int numberOfPointsBelowA = 0;
			int numberOfPoints = sortedSet.getDataCount();
			// For an even count the halves do not overlap. Example: 6 points give indexes 0 to 2
			// and 3 to 5.
			int halfPoints = (int)Math.Floor( numberOfPoints/2d );
			ScalarModelpoint1d[] points = sortedSet.getData();
			
			// For 7 points halfPoints is 3 and indexHalf 4, so the first loop checks indexes 0 to
			// 3 and the second 3 to 6; the middle point counts on both sides.
			int indexHalf = (numberOfPoints%2 == 0) ? halfPoints : halfPoints+1;
			for (pointIndex = 0; pointIndex<indexHalf; pointIndex++)
				if (points[pointIndex].getY() > medianResponse)
					numberOfPointsBelowA++;
				
			for (pointIndex = halfPoints; pointIndex<numberOfPoints; pointIndex++)
				if (points[pointIndex].getY() > medianResponse)
					numberOfPointsAboveA++;

			LogisticSlope	slope = LogisticSlope.Unknown;

			// More above-median points at low x means the response falls with x. Example: 6
			// points, each below the median in the first half and above it in the second, give
			// counts 0 and 3, so the slope is Up. Equal counts give Unknown.
			if (numberOfPointsBelowA > numberOfPointsAboveA)
				slope = LogisticSlope.Down;
			else if (numberOfPointsBelowA < numberOfPointsAboveA)
				slope = LogisticSlope.Up;
			else
				slope = LogisticSlope.Unknown;
		
			EstimatorParameterSet set = new EstimatorParameterSet();
			set["slope"] = slope;
			results.Add(set);	

			return results;
		}
	}
}
