/*
 * Plain public pair b and c, returned by the solver's step that computes b and c.
 */
namespace com.ralvedor.math.datamodel.logistic
{
	public class BC
	{
		public double b = 0.0;
		public double c = 0.0;

		public BC()
		{
		}

		public BC(double b, double c)
		{
			this.b = b;
			this.c = c;
		}

		public override string ToString()
		{
			return "b(" + b + ")\nc(" + c + ")";
		}
	}
}
