/*
 * Plain public triple a, d and g; ToString puts all three on one line that ends in a newline.
 */
namespace com.ralvedor.math.datamodel.logistic
{
	public class ADG
	{
		public double a = 0.0;
		public double d = 0.0;
		public double g = 0.0;

		public ADG()
		{
		}

		public ADG(double a, double d, double g)
		{
			this.a = a;
			this.d = d;
			this.g = g;
		}

		public override string ToString()
		{
			return "a(" + a + ")  d(" + d + ")  g(" + g + ")\n";
		}
	}
}
