/*
 * Finds a, b, c and d of the five-parameter curve for a fixed g so that it passes near four given
 * points, by alternating two closed-form steps. With a and d held, b and c are solved exactly
 * through the two middle points in XComparator order. With b and c held, a and d are solved
 * exactly through the outer two points. The loop stops when the largest relative error over the
 * four points is at most MaxFractionalError, after MaxIterations rounds, or once a NaN appears.
 */
using System;
namespace com.ralvedor.math.datamodel.logistic
{
	public class FivePLGivenGSolver
	{

		private double m_g = 1.0;
		private double maxFractionalError = 0.01;
		private int    maxIterations      = 100;

		public FivePLGivenGSolver()
		{
		}

		public FivePLGivenGSolver(double g)
		{
			this.g = g;
		}

		public double MaxFractionalError
		{
			get
			{
				return maxFractionalError;
			}
			set
			{
				maxFractionalError = value;
			}
		}

		public int MaxIterations
		{
			get
			{
				return maxIterations;
			}
			set
			{
				maxIterations = value;
			}
		}

		public double g
		{
			get
			{
				return m_g;
			}
			set
			{
				m_g = value;
			}
		}

		public ABCD GetABCDGGivenFourPoints(AD adGuess, ScalarDatapoint1d p1, ScalarDatapoint1d p2, ScalarDatapoint1d p3, ScalarDatapoint1d p4)
		{
			ScalarDatapoint1d[] pPoints = new ScalarDatapoint1d[]{p1, p2, p3, p4};
			Array.Sort(pPoints, new XComparator());
			ScalarDatapoint1d sP1   = pPoints[0];
			ScalarDatapoint1d sP4   = pPoints[3];
			ScalarDatapoint1d midP1 = pPoints[1];
			ScalarDatapoint1d midP2 = pPoints[2];

			// The search starts with b = 1 and c = 1 and uses the solver's current g. If this
			// start already meets the tolerance, it is returned unchanged.
			ABCD current = new ABCD(adGuess.a, 1, 1, adGuess.d);
			AD   currentAD = adGuess;
			for (int i = 0; (MaxRelativeError(current, p1, p2, p3, p4) > MaxFractionalError) && (i < MaxIterations); i++)
			{
				BC bcParms   = GetBCGivenADAndTwoPoints(currentAD, midP1, midP2);
				currentAD    = GetADGivenBCAndTwoPoints(bcParms, sP1, sP4);
				current.a    = currentAD.a;
				current.b    = bcParms.b;
				current.c    = bcParms.c;
				current.d    = currentAD.d;
				// The NaN check comes after the assignments, so a break returns the estimate that
				// holds the NaN. Infinities do not stop the loop.
				if (!current.NoNans())
					break;
			}

			return current;
		}

		public ABCDG GetABCDGGivenFourPoints(ABCDG abcdgGuess, ScalarDatapoint1d p1, ScalarDatapoint1d p2, ScalarDatapoint1d p3, ScalarDatapoint1d p4)
		{
			ScalarDatapoint1d[] pPoints = new ScalarDatapoint1d[]{p1, p2, p3, p4};
			Array.Sort(pPoints, new XComparator());
			ScalarDatapoint1d sP1   = pPoints[0];
			ScalarDatapoint1d sP4   = pPoints[3];
			ScalarDatapoint1d midP1 = pPoints[1];
			ScalarDatapoint1d midP2 = pPoints[2];

			// This overwrites the solver's g with the guess's g, which stays in effect for later
			// calls. The returned g is that same value, since the loop never changes it.
			g = abcdgGuess.g;
			ABCDG current   = new ABCDG(abcdgGuess.a, abcdgGuess.b, abcdgGuess.c, abcdgGuess.d, abcdgGuess.g);
			AD    currentAD = new AD(abcdgGuess.a, abcdgGuess.d);
			for (int i = 0; (MaxRelativeError(current.abcd, p1, p2, p3, p4) > MaxFractionalError) && (i < MaxIterations); i++)
			{
				BC bcParms  = GetBCGivenADAndTwoPoints(currentAD, midP1, midP2);
				currentAD   = GetADGivenBCAndTwoPoints(bcParms, sP1, sP4);
				current.a   = currentAD.a;
				current.b   = bcParms.b;
				current.c   = bcParms.c;
				current.d   = currentAD.d;
				if (!current.NoNans())
					break;
			}

			return current;
		}

		public BC GetBCGivenADAndTwoPoints(AD ad, ScalarDatapoint1d p1, ScalarDatapoint1d p2)
		{

			double x1 = p1.getX();
			double y1 = p1.getY();
			double x2 = p2.getX();
			double y2 = p2.getY();
			double A  = ad.a;
			double D  = ad.d;
			// Rearranging y = D + (A - D) / (1 + (x/c)^b)^g shows that ln(((y - D)/(A - D))^(-1/g)
			// - 1) equals b ln x - b ln c. So b is the difference of that value between the two
			// points divided by ln(x2/x1). With A = 2, D = 0, g = 1 and points (1, 1) and (3,
			// 0.5), this gives (ln 3 - ln 1) / ln 3 = 1.
			double b  = (-System.Math.Log(-1+System.Math.Pow((-y1 + D)/(-A + D),-1/g)) + System.Math.Log(-1+System.Math.Pow((-y2 + D)/(-A + D),-1/g)))/(System.Math.Log(x2/x1));
			// c is then chosen so the curve passes through the first point, and the same example
			// gives 1 / 1^(-1) = 1. Each y must lie strictly between A and D and x1 must differ
			// from x2. Otherwise a log of a non-positive value or a zero divisor yields NaN or
			// infinity.
			double c  = x1/System.Math.Pow(-(System.Math.Pow((-y1 + D)/(-A + D),1/g)/(-1 + System.Math.Pow((-y1 + D)/(-A + D),1/g))),System.Math.Log(x2/x1)/(System.Math.Log(-1 + System.Math.Pow((-y1 + D)/(-A + D),-1/g)) - System.Math.Log(-1 + System.Math.Pow((-y2 + D)/(-A + D),-1/g))));

			return new BC(b, c);
		}

		public AD GetADGivenBCAndTwoPoints(BC bc, ScalarDatapoint1d p1, ScalarDatapoint1d p2)
		{
			double x1 = p1.getX();
			double y1 = p1.getY();
			double x2 = p2.getX();
			double y2 = p2.getY();
			double b  = bc.b;
			double c  = bc.c;
			// With b, c and g fixed, the curve is linear in A and D. Writing k = (1 + (x/c)^b)^g,
			// D = (k1 y1 - k2 y2) / (k1 - k2) and A = k1 (y1 - D) + D, which is what this longer
			// expression reduces to.
			double A  = -(Math.Pow(1 + System.Math.Pow(x1/c,b),g) *(-y1 + (Math.Pow(1 + System.Math.Pow(x1/c,b),g) *y1 - System.Math.Pow(1 + System.Math.Pow(x2/c,b),g) * y2)/(Math.Pow(1 + System.Math.Pow(x1/c,b),g) - Math.Pow(1 + System.Math.Pow(x2/c,b),g)) - (Math.Pow(1 + System.Math.Pow(x1/c,b),g) * y1 - System.Math.Pow(1 + System.Math.Pow(x2/c,b),g) * y2)/(Math.Pow(1 + System.Math.Pow(x1/c,b),g) *(Math.Pow(1 + System.Math.Pow(x1/c,b),g) - Math.Pow(1 + System.Math.Pow(x2/c,b),g)))));
			// With b = 1, c = 1, g = 1 and points (1, 1) and (3, 0.5), k1 = 2 and k2 = 4, which
			// gives D = 0 and A = 2. Equal k values make the divisor zero.
			double D  = (Math.Pow(1 + System.Math.Pow(x1/c,b),g) * y1 - System.Math.Pow(1 + System.Math.Pow(x2/c,b),g) * y2)/(Math.Pow(1 + System.Math.Pow(x1/c,b),g) - Math.Pow(1 + System.Math.Pow(x2/c,b),g));
			return new AD(A, D);
		}

		private double MaxRelativeError(ABCD abcd, ScalarDatapoint1d p1, ScalarDatapoint1d p2, ScalarDatapoint1d p3, ScalarDatapoint1d p4)
		{
			// This uses the field g, which the ABCDG overload sets before its loop begins.
			FivePLFunction guessDataModel = new FivePLFunction(new ABCDG(abcd.a, abcd.b, abcd.c, abcd.d, g));

			// The error is relative to |y|, so a y of 0 gives infinity or NaN. Math.Max passes NaN
			// through, and a NaN result compares false against MaxFractionalError, which ends the
			// callers' loops.
			double relativeError0  = Math.Abs(p1.getY() - guessDataModel.f(p1.getX())) / Math.Abs(p1.getY());
			double relativeError1  = Math.Abs(p2.getY() - guessDataModel.f(p2.getX())) / Math.Abs(p2.getY());
			double relativeError2  = Math.Abs(p3.getY() - guessDataModel.f(p3.getX())) / Math.Abs(p3.getY());
			double relativeError3  = Math.Abs(p4.getY() - guessDataModel.f(p4.getX())) / Math.Abs(p4.getY());

			double returnOne = Math.Max(Math.Max(relativeError0, relativeError1), Math.Max(relativeError2, relativeError3));

			return returnOne;
		}
	}
}
