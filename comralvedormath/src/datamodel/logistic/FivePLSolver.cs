/*
 * Fits all five logistic parameters through exactly five points. The points are sorted with
 * XComparator. The two outer points and two inner points go to a four-point solver for a, b, c and
 * d, and the remaining point solves g in closed form. This repeats until every point is within
 * MaxFractionalError or MaxIterations is reached. If a guess contains NaN, up to two other splits
 * of the inner points are tried, each starting again from b=c=g=1.
 */
using System;
using com.ralvedor.math.function;
using com.ralvedor.math.datamodel;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// This class implements a procedure for calculating five parameter logistic
	/// function parameters from datapoints.
	/// </summary>
	public class FivePLSolver
	{
		private double maxFractionalError = 0.01;
		private int maxIterations = 100;
		
		public FivePLSolver() {
		}
		
		public double MaxFractionalError {
			get { return maxFractionalError; }
			set { maxFractionalError = value; } 
		}
		
		public int MaxIterations {
			get { return maxIterations; }
			set { maxIterations = value; } 
		}
		
		public ABCDG GetABCDGGivenFivePoints(AD adGuess,		ScalarDatapoint1d p1, ScalarDatapoint1d p2,
											ScalarDatapoint1d p3, ScalarDatapoint1d p4, ScalarDatapoint1d p5) {
			// Sort them by X value
			ScalarDatapoint1d[] sortedPoints = {p1, p2, p3, p4, p5};
			System.Array.Sort(sortedPoints, new XComparator());
			
			// Enforce min and max X values to be the same
			ScalarDatapoint1d pMinX = sortedPoints[0];
			ScalarDatapoint1d pMaxX = sortedPoints[4];
			ScalarDatapoint1d p4PL_1 = sortedPoints[1];
			ScalarDatapoint1d p4PL_2 = sortedPoints[2];
			ScalarDatapoint1d pForG = sortedPoints[3];
			
			// Create a 4-PL solver
			FivePLGivenGSolver abcdSolver = new FivePLGivenGSolver();
			abcdSolver.MaxFractionalError = MaxFractionalError;
			
			int countPLSetEnumer = 1;
			ABCDG abcdgGuess = new ABCDG(adGuess.a, 1, 1, adGuess.d, 1);
			// The error is measured against the unsorted inputs, whose order makes no difference.
			// If any ratio is NaN, the comparison is false and the loop stops.
			for (int abcdgIter = 0; MaxRelativeError(abcdgGuess, p1, p2, p3, p4, p5)>MaxFractionalError && abcdgIter < MaxIterations; abcdgIter++) {
				abcdgGuess = abcdSolver.GetABCDGGivenFourPoints(abcdgGuess, pMinX, p4PL_1, p4PL_2, pMaxX);
				abcdgGuess.g = GetGGivenABCDAndOnePoint(abcdgGuess.abcd, pForG);
				if (!abcdgGuess.NoNans()) {			//This 4PL set is failing so try another
					switch (countPLSetEnumer) { 
						case 1:
							p4PL_1 = sortedPoints[1];
						    p4PL_2 = sortedPoints[3];
						    pForG = sortedPoints[2];
							abcdgGuess = new ABCDG(adGuess.a, 1, 1, adGuess.d, 1);
						    // The loop increment runs after continue, so each retry starts at
						    // iteration 1.
						    abcdgIter = 0;
						    countPLSetEnumer += 1;
						    continue;
						case 2:
							p4PL_1 = sortedPoints[2];
						    p4PL_2 = sortedPoints[3];
						    pForG = sortedPoints[1];
							abcdgGuess = new ABCDG(adGuess.a, 1, 1, adGuess.d, 1);
						    abcdgIter = 0;
						    countPLSetEnumer += 1;
						    continue;
					}
					// Once both alternative splits have failed, the guess containing NaN is
					// returned.
					break;
				}
			}
			
			return (abcdgGuess);
		}
		
		
		/// <summary>
		/// Solves y = d + (a-d)/(1+(x/c)^b)^g for g. For example, a=2, b=1, c=1, d=0 and the point
		/// (1, 1) give ln(2)/ln(2) = 1. If y equals d, or x is 0 with b&gt;0, a zero divisor
		/// appears. If y lies beyond a as seen from d, the logarithm is NaN.
		/// </summary>
		public double GetGGivenABCDAndOnePoint(ABCD abcd, ScalarDatapoint1d p1) {
			double x1 = p1.getX();
			double y1 = p1.getY();
			double a = abcd.a;
			double b = abcd.b;
			double c = abcd.c;
			double d = abcd.d;
			
			// Eq A.4
			double g = (Math.Log((a - d)/(-d + y1)))/(Math.Log(1 + Math.Pow(x1/c, b)));
		
			return g;
		}
		
		private double MaxRelativeError(ABCDG abcdg, ScalarDatapoint1d p1, ScalarDatapoint1d p2,
		                                ScalarDatapoint1d p3, ScalarDatapoint1d p4, ScalarDatapoint1d p5) {
			FivePLFunction abcdgFit = new FivePLFunction(abcdg);
			// Each error is |y - fit|/|y|, so a point with y=0 gives an infinite or NaN ratio.
			double fractionalError1 =Math.Abs(p1.getY()-abcdgFit.f(p1.getX()))/Math.Abs(p1.getY());
			double fractionalError2 =Math.Abs(p2.getY()-abcdgFit.f(p2.getX()))/Math.Abs(p2.getY());
			double fractionalError3 =Math.Abs(p3.getY()-abcdgFit.f(p3.getX()))/Math.Abs(p3.getY());
			double fractionalError4 =Math.Abs(p4.getY()-abcdgFit.f(p4.getX()))/Math.Abs(p4.getY());
			double fractionalError5 =Math.Abs(p5.getY()-abcdgFit.f(p5.getX()))/Math.Abs(p5.getY());
			double maxFractionalError = Math.Max(Math.Max(Math.Max(fractionalError1, fractionalError2), Math.Max(fractionalError3, fractionalError4)), fractionalError5);
			return maxFractionalError;
		}
	}
}
