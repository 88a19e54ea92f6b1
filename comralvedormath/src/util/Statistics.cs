namespace com.ralvedor.math.util
{

	/// <summary>
	/// This class provides simple statistics functions.
	/// </summary>
	public class Statistics
	{
		/// <summary>
		/// The private constructor prevents instances; the class exposes only static members.
		/// </summary>
		private Statistics()
		{
		}

		/// <summary>
		/// Convert a variance and mean to a coefficient of variation (a.k.a. "relative" variance).
		/// The return value has dimension of variance/value, that is, it is dimensionless.
		/// </summary>
		/// <param name="mean"> Mean of a sequence. </param>
		/// <param name="variance"> Variance of a sequence. </param>
		/// <returns> Coefficient of variation calculated from the specified mean and variance. </returns>
		public static double VarToCv(double mean, double variance)
		{
			// A zero mean gives an infinite or NaN result, and a negative variance gives NaN. A
			// negative mean gives a negative value.
			return System.Math.Sqrt(variance) / mean;
		}

		/// <summary>
		/// Convert coefficient of variation (a.k.a. "relative variance") and mean into a variance. 
		/// </summary>
		/// <param name="mean"> Mean of the underlying sequence. </param>
		/// <param name="cv"> Coefficient of variation of the same sequence. </param>
		/// <returns> Variance calculated from the specified mean and coefficient of variation. </returns>
		public static double CvToVar(double mean, double cv)
		{
			// This inverts VarToCv: sigma = cv * mean, then it is squared. Example: mean 10 and cv
			// 0.2 give sigma 2 and a variance of 4. The sign of mean is lost in the square.
			double sigma = cv * mean;
			return sigma * sigma;
		}

	}
}
