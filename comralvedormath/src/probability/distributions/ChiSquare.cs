/*
 * Returns IncompleteGamma.q evaluated at n = df/2 and x = chi2/2, so chi2=3 with df=4 gives q(2,
 * 1.5). A new IncompleteGamma is built on every call from the current Epsilon and MaxIterations,
 * which default to MathUtils.getDoublePrecision() and 2000.
 */
namespace com.ralvedor.math.probability.distributions {
	using IncompleteGamma = com.ralvedor.math.functions.IncompleteGamma;
	using MathUtils = com.ralvedor.math.util.MathUtils;

	public class ChiSquare {
		public virtual double chiSquare(double chi2, int df) {
			double n = df / 2d;
			double x = chi2 / 2d;
			IncompleteGamma ig = new IncompleteGamma(Epsilon, MaxIterations);
			return ig.q(n,x);
		}
		public virtual double Epsilon {
			set {
				this.epsilon = value;
			}
			get {
				return epsilon;
			}
		}
		public virtual int MaxIterations {
			set {
				this.maxIterations = value;
			}
			get {
				return maxIterations;
			}
		}
		private double epsilon = MathUtils.getDoublePrecision();
		private int maxIterations = 2000;

		public ChiSquare() {}
		public ChiSquare(double epsilon, int maxIterations) {
			this.Epsilon = epsilon;
			this.MaxIterations = maxIterations;
		}

	}

}
