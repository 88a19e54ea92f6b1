using System;

namespace com.ralvedor.math.util
{

	using Scalar1d = com.ralvedor.math.function.Scalar1d;

	/// <summary>
	/// This class provides various mathematical utilities.
	/// </summary>
	public class MathUtils
	{
		/// <summary>
		/// Compute the smallest double which provides additive precision. If another number is added to this, some precision is lost.
		/// </summary>
		/// <returns> The precision. </returns>
		public static double getDoublePrecision()
		{
			// Halving b from 1.0 until 1.0 + b rounds back to 1.0; the last b that still changed
			// the sum is kept, so the result is 2^-52 for IEEE doubles.
			double a, b = 0.0;
			double smallestNumberSeen = 1.0;
			a = 1.0;
			b = 1.0;
			// The loop compares the rounded sum, so the result depends on the runtime keeping c at
			// double width rather than in a wider register.
			for (double c = a + b; c != a; b /= 2.0, c = a + b)
			{
				smallestNumberSeen = b;
			}
			return smallestNumberSeen;
		}

		/// <summary>
		/// Compute the smallest float which provides additive precision. If another number is added to this, some precision is lost.
		/// </summary>
		/// <returns> The precision. </returns>
		public static float getFloatPrecision()
		{
			// Same halving search as getDoublePrecision but in float arithmetic, which gives 2^-23
			// for IEEE singles.
			float a, b = 0.0F;
			float smallestNumberSeen = 1.0f;
			a = 1.0F;
			b = 1.0F;
			for (float c = a + b; c != a; b /= 2.0F, c = a + b)
			{
				smallestNumberSeen = b;
			}
			return smallestNumberSeen;
		}

		/// <summary>
		/// This tests whether three numbers are ordered.  That is, all three are identical or x[0] <= x[1] <= x[2]
		/// or x[2] <= x[1] <= x[0].
		/// </summary>
		/// <param name="smallest"> a number. </param>
		/// <param name="middle"> a number. </param>
		/// <param name="biggest"> a number. </param>
		/// <returns> true if smallest, middle, and biggest are ordered. </returns>
		public static bool isOrdered(double smallest, double middle, double biggest)
		{
			// The product is non-negative exactly when middle lies between the two ends in either
			// direction; any equal pair makes it zero and still counts as ordered. A NaN argument
			// makes the comparison false.
			return (middle - smallest) * (biggest - middle) >= 0d;
		}

		/// <summary>
		/// This tests whether three numbers are strictly ordered.  That is, x[0] <
		/// x[1] < x[2] or x[2] < x[1] < x[0].
		/// </summary>
		/// <param name="smallest"> a number. </param>
		/// <param name="middle"> a number. </param>
		/// <param name="biggest"> a number. </param>
		/// <returns> true if smallest, middle, and biggest are strictly ordered. </returns>
		public static bool isStrictlyOrdered(double smallest, double middle, double biggest)
		{
			// A zero product (any two values equal) fails here, so only distinct, monotonic
			// triples pass.
			return (middle - smallest) * (biggest - middle) > 0.0;
		}

		/// <summary>
		/// This is the sign function...  sign(x) is:
		/// 
		/// -1 if x<0.0
		/// 0  if x==0.0
		/// +1 if x>0.0
		/// </summary>
		/// <param name="x"> the number being tested. </param>
		/// <returns> -1, 0, or +1 depending on whether x <, ==, or > 0.0 </returns>
		public static double sign(double x)
		{
			// A NaN argument falls through both tests and returns 0.0.
			if (x > 0.0)
			{
				return 1.0;
			}
			else if (x < 0.0)
			{
				return -1.0;
			}
			else
			{
				return 0.0;
			}
		}

		/// <summary>
		/// This returns a mirrored index, which will be in the range [0,n-1].
		/// This is useful when diddling 
		/// variables in domains where the boundaries might be unimportant.  The
		/// particular implementation goes to the end of the dataset and reflects
		/// back.
		/// </summary>
		/// <param name="i"> the index </param>
		/// <param name="n"> the array length </param>
		/// <returns> the mirrored index </returns>
		public static int MirrorIndex(int i, int n)
		{
			// C# % keeps the sign of i, so a negative remainder is shifted into [0, n-1]. Example
			// with n = 4 and i = -1: -1 % 4 = -1, which becomes 3.
			int ridx = i % n;
			ridx = ridx < 0 ? ridx + n : ridx;
			// Floor division counts how many whole lengths i lies away from zero, and its parity
			// chooses the direction: even copies run forward and odd copies are reversed. Example
			// with n = 4: i = 5 gives floor 1, which is odd, so the result is 4 - 1 - 1 = 2. i =
			// -1 gives floor -1, whose remainder -1 becomes 1 (odd), so the result is 4 - 3 - 1 =
			// 0.
			int oddness = ((int)Math.Floor((double)i / n)) % 2;
			oddness = oddness < 0 ? oddness + 2 : oddness;
			int forward = 1 - oddness;
			// This is a branch-free select, because forward and oddness are always 0/1
			// complements. n must be positive; n == 0 throws DivideByZeroException at the % above.
			int result = forward * ridx + oddness * (n - ridx - 1);
			return result;
		}

		/// <summary>
		/// This function returns true if successful, and passes back a newGoodPoint and the value of the function
		/// evaluated there as newGoodFunction.  If a NaN is encountered in function f, it will backtrack
		/// along the line from badPoint to goodPoint until it finds a good point, unless it tries
		/// maxAllowedBackupAttempts and fails.  Note that we assume that interval [badPoint, goodPoint] does not 
		/// contain NaN; only x=badPoint is bad.
		/// </summary>
		/// <param name="goodPoint"> </param>
		/// <param name="badPoint"> </param>
		/// <param name="f"> </param>
		/// <param name="maxAllowedBackupAttempts"> the maximum number of tries </param>
		/// <param name="newGoodPoint"> If the function succeeds, this is the point (between goodPoint and badPoint)
		///                     where the function f returns a non-NaN value. </param>
		/// <returns> if it doesn't detect any <code>NaN</code> </returns>
		public static bool NaNBackup(double goodPoint, double badPoint, com.ralvedor.math.function.Scalar1d f, int maxAllowedBackupAttempts, out double newGoodPoint, out double newGoodFunction)
		{
			newGoodPoint = 0.0;
			newGoodFunction = 0.0;

			// badPoint is evaluated first, so a non-NaN value there returns badPoint itself with
			// count 0.
			int count = 0;
			double cmpPoint = badPoint;
			double functionValue = f.f(badPoint);
			while (count < maxAllowedBackupAttempts && double.IsNaN(functionValue))
			{
				// Each step moves cmpPoint halfway toward goodPoint, so after k steps it lies
				// (badPoint - goodPoint)/2^k from goodPoint.
				functionValue = f.f(cmpPoint = (cmpPoint + goodPoint) * 0.5);
				count++;
			}

			// Success is judged by the last value, so a non-NaN value reached on the last allowed
			// attempt counts. When maxAllowedBackupAttempts <= 0 the loop never runs and f is never
			// retried. On failure both outputs stay 0.0.
			if (!double.IsNaN(functionValue))
			{
				newGoodPoint = cmpPoint;
				newGoodFunction = functionValue;
				return true;
			}
			else
			{
				return false;
			}
		}
	}


}
