using com.ralvedor.math.function;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// This class converts a 5PL Minimizable to a 4PL Minimizable by setting
	/// the last parameter to 1: y = d + (a - d)/(1 + (x/c)^b)^g -> y = d + (a - d)/(1 + (x/c)^b).
	/// </summary>
	public class Minimizable5PLToMinimizable4PL : MinimizableNd, ScalarNd
	{
		private MinimizableNd minimizable5PL = null;
		
		/// <summary>
		/// Null is not checked here; it fails on the first call.
		/// </summary>
		public Minimizable5PLToMinimizable4PL(MinimizableNd minimizable5PL) {
			this.minimizable5PL = minimizable5PL;
		}
		
		public double f(double[] x) {
			// A g of 1 turns the 5PL function into the 4PL one.
			double[] parameters5PL = {x[0], x[1], x[2], x[3], 1.0};
			return minimizable5PL.f(parameters5PL);
		}
		
		public ParameterDesc[] getParameterDescs() {
			ParameterDesc[] parameterDescs5PL = minimizable5PL.getParameterDescs();
			// The first four descriptors, those for a, b, c and d, are kept.
			ParameterDesc[] result = {parameterDescs5PL[0], parameterDescs5PL[1],
										parameterDescs5PL[2], parameterDescs5PL[3]};
			return result;
		}
		
		/// <summary>
		/// The 5PL start point cut down to its first four entries, a, b, c and d.
		/// </summary>
		public double[] getInitialPoint() {
			double[] initialPoint5PL = minimizable5PL.getInitialPoint();
			double[] result = {initialPoint5PL[0], initialPoint5PL[1], initialPoint5PL[2], initialPoint5PL[3]};
			return result;
		}
	}
}
