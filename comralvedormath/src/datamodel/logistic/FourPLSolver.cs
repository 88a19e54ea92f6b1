/*
 * Fits four logistic parameters through four points by alternating two exact solves. With a and d
 * fixed, b and c are solved through the two inner points. With b and c fixed, a and d are solved
 * through the two outer points. Starting from b=c=1, this repeats until the largest relative error
 * is within MaxFractionalError, MaxIterations passes, or a NaN appears.
 */
using System;
using com.ralvedor.math.function;
using com.ralvedor.math.datamodel;

namespace com.ralvedor.math.datamodel.logistic {
	/// <summary>
	/// This class implements a procedure for calculating four parameter logistic
	/// function parameters from datapoints.
	/// </summary>
	public class FourPLSolver {
		private double maxFractionalError = 0.01;
		private int maxIterations = 100;

		public FourPLSolver() {
		}

		public double MaxFractionalError {
			get {
				return maxFractionalError;
			}
			set {
				maxFractionalError = value;
			} 
		}
		public int MaxIterations {
			get {
				return maxIterations;
			}
			set {
				maxIterations = value;
			} 
		}
		public ABCD GetABCDGivenFourPoints(AD adGuess, ScalarDatapoint1d p1, ScalarDatapoint1d p2,
											ScalarDatapoint1d p3, ScalarDatapoint1d p4) {
			// Sort them by X value
			ScalarDatapoint1d[] sortedPoints = {p1, p2, p3, p4};
			System.Array.Sort(sortedPoints, new XComparator());

			// Enforce min and max X values to be the same
			ScalarDatapoint1d pMinX = sortedPoints[0];
			ScalarDatapoint1d pMaxX = sortedPoints[3];
			ScalarDatapoint1d pMid1 = sortedPoints[1];
			ScalarDatapoint1d pMid2 = sortedPoints[2];

			ABCD abcdGuess = new ABCD(adGuess.a, 1, 1, adGuess.d);
			AD adGuess2 = adGuess;
			// The starting guess is tested before the first pass, so a guess that already fits
			// returns unchanged.
			for (int abcdIter = 0; MaxRelativeError(abcdGuess, p1, p2, p3, p4)>MaxFractionalError && abcdIter < MaxIterations; abcdIter++) {
				BC bcGuess = GetBCGivenADAndTwoPoints(adGuess2, pMid1, pMid2);
				adGuess2 = GetADGivenBCAndTwoPoints(bcGuess, pMinX, pMaxX);
				abcdGuess.a = adGuess2.a;
				abcdGuess.b = bcGuess.b;
				abcdGuess.c = bcGuess.c;
				abcdGuess.d = adGuess2.d;
				// A guess containing NaN is returned as it is.
				if (!abcdGuess.NoNans()) {
					break;
				}
			}

			return (abcdGuess);
		}


		/// <summary>
		/// Uses ln((a-y)/(y-d)) = b*ln(x/c). For example, a=2, d=0 and the points (1, 1) and (2,
		/// 2/3) give b = ln(2)/ln(2) = 1 and c = 1. A y on or beyond a or d makes the logarithms
		/// NaN or infinite.
		/// </summary>
		public BC GetBCGivenADAndTwoPoints(AD ad, ScalarDatapoint1d p1, ScalarDatapoint1d p2) {
			double x1 = p1.getX();
			double y1 = p1.getY();
			double x2 = p2.getX();
			double y2 = p2.getY();
			double a = ad.a;
			double d = ad.d;

			double b = (-Math.Log((a - y1)/(-d + y1)) + Math.Log((a - y2)/(-d + y2)))/Math.Log(x2/x1);
			double c = x1/(Math.Pow(((-a + y1)/(d - y1)), ((Math.Log(x2/x1))/(-Math.Log((a - y1)/(-d + y1)) + Math.Log((a - y2)/(-d + y2))))));
			return new BC(b, c);
		}

		/// <summary>
		/// With u=(x/c)^b, each point gives a + d*u = y*(1+u), which is linear in a and d. For
		/// example, b=c=1 and the points (1, 1) and (2, 2/3) give d=0 and a=2. Equal u values make
		/// the divisor zero.
		/// </summary>
		public AD GetADGivenBCAndTwoPoints(BC bc, ScalarDatapoint1d p1, ScalarDatapoint1d p2) {
			double x1 = p1.getX();
			double y1 = p1.getY();
			double x2 = p2.getX();
			double y2 = p2.getY();
			double b = bc.b;
			double c = bc.c;

			double a = ((-1 - Math.Pow(x1/c, b))*Math.Pow(x2/c, b)*y1 + Math.Pow(x1/c, b)*(1 + Math.Pow(x2/c, b))*y2)/
		(Math.Pow(x1/c, b) - Math.Pow(x2/c, b));
			double d = ((1 + Math.Pow(x1/c, b))*y1 - (1 + Math.Pow(x2/c, b))*y2)/(Math.Pow(x1/c, b) - Math.Pow(x2/c, b));
			return new AD(a, d);
		}

		private double MaxRelativeError(ABCD abcd, ScalarDatapoint1d p1, ScalarDatapoint1d p2,
		                                ScalarDatapoint1d p3, ScalarDatapoint1d p4) {
			FourPLFunction abcdFit = new FourPLFunction(abcd);
			// The ratio is infinite or NaN when a point has y=0.
			double fractionalError1 =Math.Abs(p1.getY()-abcdFit.f(p1.getX()))/Math.Abs(p1.getY());
			double fractionalError2 =Math.Abs(p2.getY()-abcdFit.f(p2.getX()))/Math.Abs(p2.getY());
			double fractionalError3 =Math.Abs(p3.getY()-abcdFit.f(p3.getX()))/Math.Abs(p3.getY());
			double fractionalError4 =Math.Abs(p4.getY()-abcdFit.f(p4.getX()))/Math.Abs(p4.getY());
			double maxFractionalError = Math.Max(Math.Max(fractionalError1, fractionalError2), Math.Max(fractionalError3, fractionalError4));
			return maxFractionalError;
		}
	}
}
