/*
 * Plain pair of public fields a and d, used by FivePLGivenGSolver and ABCDG.ad to pass both values
 * together.
 */
namespace com.ralvedor.math.datamodel.logistic
{
	public class AD
	{
		public double a = 0.0;
		public double d = 0.0;

		public AD()
		{
		}

		public AD(double a, double d)
		{
			this.a = a;
			this.d = d;
		}

		public override string ToString()
		{
			return "a(" + a + ")\nd(" + d + ")";
		}
	}
}
