/*
 * Keeps a list of search directions that start as the coordinate axes, one identity row per
 * direction. After each sweep, the direction with the largest decrease may be replaced by the
 * sweep's displacement. setDirectionInfo evaluates f at the extrapolated point 2*p_n - p_0. The
 * directions stay unchanged when that value is not below the starting value, or when the combined
 * inequality on f_1, f_n, extrapF and the largest decrease holds. Otherwise the last direction is
 * copied into the slot of the largest decrease, and dx goes into the last slot.
 */
namespace com.ralvedor.math.minimize {
	using VectorArrayOps = com.ralvedor.math.util.VectorArrayOps;

	public class PowellHeuristicMinimizer : DirectionSetMinimizer {
		protected internal override void initializeDirections() {
			int dim = getFunctionToMinimize().getParameterDescs().Length;
			directions = new double[dim][];
			for (int i = 0; i < dim; i++) {
				directions[i] = new double[dim];
			}
			for (int i = 0; i < dim; i++) {
				for (int j = 0; j < dim; j++) {
					directions[i][j] = (i != j ? 0 : 1);
				}
			}
		}

		private double[][] directions = null;

		public PowellHeuristicMinimizer() {}
		protected internal override double[][] getDirections() {
			return directions;
		}
		protected internal override double[] getDirection(int directionIndex) {
			return directions[directionIndex];
		}
		protected internal override void setDirectionInfo(double[] initialPoint, double initialF, double[] finalPoint, double finalF, double[] df, double[] dx) {
			double[] p_0 = initialPoint, p_n = finalPoint;
			double[] extrapPoint = VectorArrayOps.subtract(VectorArrayOps.multiply(p_n, 2), p_0);
			double extrapF = getFunctionToMinimize().f(extrapPoint);
			double f_1 = initialF, f_n = finalF;
			double fMax = double.NegativeInfinity;
			int maxIndex = -1;
			// Picks the first index holding the largest df value.
			for (int i = 0; i < df.Length; i++) {
				if (df[i] > fMax) {
					fMax = df[i];
					maxIndex = i;
				}
			}

			if (extrapF >= f_1 || 2 * (f_1 - 2 * f_n + extrapF) * System.Math.Pow(System.Math.Abs(f_1 - f_n - fMax), 2) >= System.Math.Pow(f_1 - extrapF, 2) * fMax) {
				return;
			}

			VectorArrayOps.copy(directions[directions.Length - 1], directions[maxIndex]);
			VectorArrayOps.copy(dx, directions[directions.Length - 1]);
		}
	}

}
