using System;
using com.ralvedor.math.datamodel;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// This class contains static utility methods for use in processing data
	/// for 4-, 5-, and 6-parameter logistic regression.
	/// </summary>
	public class LogisticUtilities
	{
		/// <summary>
		/// Derivative of logit at y, 1/(y(1-y)); for y = 0.5 it is 4. It grows without bound as y
		/// nears 0 or 1.
		/// </summary>
		public static double dlogit(double y) {
			return 1/(y*(1-y));
		}
		/// <summary>
		/// Log-odds of y, defined only for y strictly between 0 and 1; y = 0.75 gives ln 3, about
		/// 1.0986.
		/// </summary>
		public static double logit(double y) {
			return Math.Log(y/(1-y));
		}

		/// <summary>
		/// This method transforms a collection of datapoints with coordinates (x, y) to a collection of
		/// datapoints with coordinates (ln(x), logit(y)).  An exception is thrown if any datapoint in the
		/// dataset does not have an x value and a y value greater than 0.
		/// </summary>
		public static ScalarDataset1d logitLogTransform(ScalarDataset1d dataset) {
			// The result is a clone, so the input dataset keeps its points while the copy is
			// overwritten in place.
			ScalarDataset1d result = (ScalarDataset1d) dataset.Clone();
			ScalarModelpoint1d currentPoint, currentTransformedPoint;
			for(int i = 0; i < dataset.getData().Length; i++) {
				currentPoint = dataset.getData()[i];
				currentTransformedPoint = result.getData()[i];
				
				// Only values of zero or below are rejected here, though the message says
				// negative; a y of 1 or more still reaches logit and gives infinity or NaN.
				if (currentPoint.getX() <= 0)
					throw new LogisticModelException("A datapoint with a negative X has been encountered.");
				if (currentPoint.getY() <= 0)
					throw new LogisticModelException("A datapoint with a negative Y has been encountered.");
				// The weight is scaled by the logit derivative at y, and x and y are replaced by
				// ln(x) and logit(y).
				currentTransformedPoint.set(currentPoint.getWeight()*dlogit(currentPoint.getY()),
							     Math.Log(currentPoint.getX()), logit(currentPoint.getY()));
			}
			return result;
		}
		
		/// <summary>
		/// This method returns true if an inflection exists for the given data in the specified orientation.
		/// It implements the L-Logistic Filter algorithm as described in the Journal of Chemical Information
		/// and Computer Sciences, 2003, 43(5), pp 1481--1492.
		/// </summary>
		public static bool DetectInflectionPoint(ScalarDataset1d dataset, LogisticSlope slope) {
			if (dataset == null)
				throw new System.ArgumentException("Can't process null dataset.");
			
			// Four points give three slopes, two slope changes and a window width of one, the
			// smallest case the filter handles.
			if (dataset.getDataCount() < 4)
				throw new System.ArgumentException("Not enough points (" + dataset.getDataCount() + ") to detect an inflection point. Four are required.");
			
			// Down maps to +1 and Up to -1, so the same window test serves both orientations.
			int slopeSign = (slope == LogisticSlope.Down ? 1 : -1);
			bool result = false;
			
			// Calculate the slopes of the data points.
			int numPoints = dataset.getDataCount();
			ScalarModelpoint1d[] points = dataset.getData();
			double[] slopes = new double[numPoints-1];
			for (int pointIndex = 0; pointIndex < numPoints-1; pointIndex++) {
				// Slopes are taken against ln(x), so every x must be above zero and no two
				// neighbouring x values may be equal.
				slopes[pointIndex] = (points[pointIndex+1].getY() - points[pointIndex].getY())/
				(Math.Log(points[pointIndex+1].getX()) - Math.Log(points[pointIndex].getX()));
			}
			
			// Calculate the direction of the slope changes (SDC).
			int[] sdc = new int[numPoints-2];
			double slopeChange;
			for (int pointIndex = 0; pointIndex < numPoints-2; pointIndex++) {
				slopeChange = (slopes[pointIndex+1] - slopes[pointIndex]);
				// A zero change counts as +1, so a flat run of slopes reads as rising.
				if (slopeChange >= 0)   sdc[pointIndex] = 1;
				else                sdc[pointIndex] = -1;
			}
			
			// Apply the window w1 convolution integral to the SDC.
			int[] w1Result = new int[numPoints-1];
			// Half the count of slope changes, rounded down; 7 points give 5 changes and a width
			// of 2.
			int w1Width = (int) Math.Floor((numPoints-2)/2.0);
			// The window covers w1Width entries before position i and w1Width from i onward.
			int w1Span = 2*w1Width;
			int sdcLength = numPoints-2;
			// One window result is produced for each slope, numPoints-1 in all.
			for (int i = 0; i < numPoints-1; i++) {
				int w1SlopeChangeSum = 0;
				for (int j = 0; j < w1Span; j++) {
					// Convert the loop index into an index into sdc, using the MirrorIndex function.
					int unwrappedSDCIndex = j-w1Width+i;
					int wrappedSDCIndex;
					
					// Get the position of the sdc index, unwrappedSDCIndex, within its
					// mirror cell.
					wrappedSDCIndex = com.ralvedor.math.util.MathUtils.MirrorIndex(unwrappedSDCIndex, sdcLength);
					
					// Factor the value of sdc at wrappedSDCIndex into the w1SlopeChangeSum,
					// adding the sdc value in the first half of the window, and subtracting
					// the sdc value in the second half of the window.
					if (j < w1Width)    w1SlopeChangeSum += sdc[wrappedSDCIndex];
					else                w1SlopeChangeSum -= sdc[wrappedSDCIndex];
				}
				
				// Store the negated, slopeSign-multiplied value of w1SlopeChangeSum.
				w1Result[i] = -1*slopeSign*w1SlopeChangeSum;
			}
			
			// Get the maximum value of the w1 convolution result.
			int maxW1ConvolutionResult = -1;
			// The maximum starts at -1, so it always holds at least one real window value.
			for (int i = 0; i < (numPoints-1); i++) {
				if (maxW1ConvolutionResult < w1Result[i])
					maxW1ConvolutionResult = w1Result[i];
			}
			
			// The fixed threshold used for comparing the max w1 convolution result.
			double w1ResultThreshold = 0.5;
			
			// We want to test that the max w1 convolution result >= w1Span*0.5.
			if (maxW1ConvolutionResult >= w1Span*w1ResultThreshold)
				result = true;
			return result;
		}
	}
}
