/*
 * Holds Gold = (sqrt(5)-1)/2, about 0.618, and GoldC = 1 - Gold, about 0.382, each computed once.
 */
namespace com.ralvedor.math.minimize {

	public class GoldenRatioConstants {
		private static readonly double goldField = (System.Math.Sqrt(5) - 1) / 2;
		private static readonly double goldCField = 1d - goldField;

		public static double Gold { get { return goldField; } }

		public static double GoldC { get { return goldCField; } }
	}
}
