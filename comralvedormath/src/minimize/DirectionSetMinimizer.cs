/*
 * Minimizes a multi-dimensional function by repeated line minimizations along a set of directions
 * supplied by a subclass. minimize first calls initializeMinimization, which wires the shared
 * LineMinimizable and the one-dimensional minimizer (a BrentMinimizer by default) to the function
 * and start point. Each outer iteration sweeps minimizeOverDirectionSet over the directions and
 * passes the before and after state to setDirectionInfo so the subclass can adjust its directions.
 * It then checks the iteration and function-tolerance stops. Line-minimizer events are re-fired
 * here, wrapped as line-min-during events.
 */
namespace com.ralvedor.math.minimize {
	using LineMinimizable = com.ralvedor.math.function.LineMinimizable;
	using MinimizableNd = com.ralvedor.math.function.MinimizableNd;
	using Bracket = com.ralvedor.math.util.Bracket;
	using VectorArrayOps = com.ralvedor.math.util.VectorArrayOps;
	using DsmEventDirectionUpdate = com.ralvedor.math.minimize.events.DsmEventDsDirectionUpdate;
	using DsmEventFinished = com.ralvedor.math.minimize.events.DsmEventDsFinished;
	using DsmEventInitialized = com.ralvedor.math.minimize.events.DsmEventDsInitialized;
	using DsmEventIteration = com.ralvedor.math.minimize.events.DsmEventDsIteration;
	using DsmEventLineMinAfter = com.ralvedor.math.minimize.events.DsmEventLineMinAfter;
	using DsmEventLineMinBefore = com.ralvedor.math.minimize.events.DsmEventLineMinBefore;
	using DsmEventLineMinDuring = com.ralvedor.math.minimize.events.DsmEventLineMinDuring;
	using MinimizerEvent = com.ralvedor.math.minimize.events.MinimizerEvent;
	using MinimizerListener = com.ralvedor.math.minimize.events.MinimizerListener;

	abstract public class DirectionSetMinimizer : MinimizerNdBase {
		protected internal abstract double[] getDirection(int directionIndex);
		protected internal abstract double[][] getDirections();
		protected internal abstract void initializeDirections();
		/// <summary>
		/// Called once per outer iteration with the point and value before and after a sweep, the
		/// per-direction decreases df, and dx = finalPoint - initialPoint.
		/// </summary>
		protected internal abstract void setDirectionInfo(double[] initialPoint, double initialF, double[] finalPoint, double finalF, double[] df, double[] dx);
		virtual public LineMinimizable getLineMinimizable() {
			return lineMinimizable;
		}
		virtual public int getLineMinMaxIterations() {
			return lineMinMaxIterations;
		}
		virtual public void setLineMinMaxIterations(int newLineMinMaxIterations) {
			lineMinMaxIterations = newLineMinMaxIterations;
		}
		virtual public Minimizer1d getMinimizer1d() {
			return minimizer1d;
		}
		virtual public void setMinimizer1d(Minimizer1d newMinimizer1d) {
			minimizer1d = newMinimizer1d;
		}



		private int lineMinMaxIterations = 100;
		private int maxRestartIterations = 20;
		private int directionResetPeriod = 100;

		private LineMinimizable lineMinimizable = new LineMinimizable();
		private Minimizer1d minimizer1d = new BrentMinimizer();
		private MinimizerListener lineMinListener = null;

		public DirectionSetMinimizer() {}
		/// <summary>
		/// The start point comes from setInitialPoint, else from the function; MinimizerException
		/// is thrown when both give null. The line minimizer's function, tolerance flag, iteration
		/// cap and listener are re-applied on every call.
		/// </summary>
		virtual public void initializeMinimization() {
			setFinalPoint(new double[getFunctionToMinimize().getParameterDescs().Length]);
			lineMinimizable.setMinimizableNd(getFunctionToMinimize());
			lineMinimizable.setBracket(null);
			double[] startPoint = null;
			if ((startPoint = getInitialPoint()) == null) {
				if ((startPoint = getFunctionToMinimize().getInitialPoint()) == null) {
					throw new MinimizerException("No starting point was provided.  Please set one directly with \"setInitialPoint\"");
				}
			}
			setFinalPoint(VectorArrayOps.clone(startPoint));
			setFunctionEvaluations(0);
			getMinimizer1d().setFunctionToMinimize(lineMinimizable);
			getMinimizer1d().setUseTol(false);
			getMinimizer1d().setMaxIterations(getLineMinMaxIterations());
			// Line-minimizer events are forwarded wrapped as line-min-during events, by one
			// listener that each call adds only once.
			if (lineMinListener == null) lineMinListener = new LineMinimizerListener(this);
			getMinimizer1d().removeMinimizerListener(lineMinListener);
			getMinimizer1d().addMinimizerListener(lineMinListener);
		}
		public int MaxRestartIterations {
			get {
				return maxRestartIterations;
			}
			set {
				maxRestartIterations = value;
			}
		}
		public int DirectionResetPeriod {
			get {
				return directionResetPeriod;
			}
			set {
				directionResetPeriod = value;
			}
		}





		
		/// <summary>
		/// Each event from the line minimizer reaches this minimizer's listeners as the "Line
		/// Minimizer Event" entry of a DsmEventLineMinDuring.
		/// </summary>
		internal class LineMinimizerListener : MinimizerListener {
			private DirectionSetMinimizer enclosingInstance;

			public LineMinimizerListener(DirectionSetMinimizer enclosingInstance) {
				this.enclosingInstance = enclosingInstance;
			}

			public virtual void minimizerEventOccurred(MinimizerEvent e) {
				enclosingInstance.fireMinimizerEvent(new DsmEventLineMinDuring().add("Line Minimizer Event", e));
			}
		}
		/// <summary>
		/// Order within each pass: iteration check, tolerance check, a sweep over all directions,
		/// setDirectionInfo, the restart and reset checks, then ftol for the next pass. The final
		/// point, counts and stop reasons are stored after the loop.
		/// </summary>
		public override void minimize() {

			initializeMinimization();

			bool withinMaxIterations = true, okFtol = true;
			int ftolSuccessCount = 0, restartCount = 0;
			// ftol starts at infinity so the first pass never counts as a tolerance success.
			double deltaF = double.PositiveInfinity, prevF = getFunctionToMinimize().f(getFinalPoint()), ftol = double.PositiveInfinity;
			int iterations = 0;
			int dim = getFunctionToMinimize().getParameterDescs().Length;
			initializeDirections();
			double[] prevPoint = new double[dim], point = new double[dim], diffArray = new double[dim], dFunc = new double[dim];
			VectorArrayOps.copy(getFinalPoint(), point);
			fireMinimizerEvent(new DsmEventInitialized().add("Maximum iterations", getMaxIterations()).add("Iter Stop Enabled", isUseMaxIterations()).add("Current Required Ftol", getRequiredFTol()*prevF).add("Ftol Stop Enabled", isUseFTol()).add("Initial Point", getFinalPoint()).add("Starting Function Value", prevF));
			while (true) {
				withinMaxIterations = iterations < getMaxIterations() || !isUseMaxIterations();
				if (!withinMaxIterations) {
					break;
				}
				int previousSuccessCount = ftolSuccessCount;
				// Success means the change fell within requiredFTol times the size of the current
				// function value; the threshold scales with |prevF|.
				if (ftol <= getRequiredFTol()*System.Math.Abs(prevF)) {
					ftolSuccessCount++;
				}
				// Uses the count from before this pass's increment, and successes need not be
				// consecutive. With getRequiredFTolSuccesses() = 2, the loop stops on the pass
				// after the third success.
				okFtol = (previousSuccessCount <= getRequiredFTolSuccesses()) || !isUseFTol();
				if (!okFtol) {
					break;
				}

				prevPoint = VectorArrayOps.copy(point, prevPoint);
				// The sweep updates point in place and fills dFunc. It gets ten times the outer
				// tolerance, which minimizeOverDirectionSet divides by 1000.
				minimizeOverDirectionSet(iterations, 10 * getRequiredFTol(), prevF, point, dFunc);
				diffArray = VectorArrayOps.subtract(point, prevPoint);
				// deltaF briefly holds the value before the sweep and prevF the value after, so
				// setDirectionInfo receives them in (before, after) order.
				deltaF = prevF;
				prevF = getFunctionToMinimize().f(point);

				setDirectionInfo(prevPoint, deltaF, point, prevF, dFunc, diffArray);

				// Restart: after enough tolerance successes and more than MaxRestartIterations
				// passes since the last restart, directions are rebuilt and both counters cleared.
				if (ftolSuccessCount >= getRequiredFTolSuccesses() && restartCount > MaxRestartIterations) {
					initializeDirections();
					restartCount = 0;
					ftolSuccessCount = 0;
				}
				// Directions are also rebuilt whenever restartCount is a multiple of
				// DirectionResetPeriod, including 0, so this happens on the first pass and right
				// after a restart. A zero period throws DivideByZeroException.
				if (restartCount%DirectionResetPeriod == 0) {
					initializeDirections();
				}
				// Absolute change of f over this sweep, checked at the top of the next pass.
				ftol = System.Math.Abs(deltaF - prevF);
				iterations++;
				restartCount++;
				fireMinimizerEvent(new DsmEventIteration().add("Actual iterations", iterations).add("Actual Ftol", ftol).add("Best F", prevF).add("Best Point", point).add("DPoint", diffArray).add("DFunc", dFunc).add("Function Evaluations", getFunctionEvaluations()).add("FTol Success Count", ftolSuccessCount).add("FTol Failure", okFtol));
				fireMinimizerEvent(new DsmEventDirectionUpdate().add("Directions", getDirections()));
			}
			setFinalPoint(point);
			setActualIterations(iterations);
			setActualFTol(ftol);
			setStoppedOnFTol(!okFtol);
			setStoppedOnMaxIterations(!withinMaxIterations);

			fireMinimizerEvent(new DsmEventFinished().add("Actual iterations", iterations).add("Actual Ftol", ftol).add("Best F", prevF).add("Best Point", getFinalPoint()).add("DPoint", diffArray).add("DFunc", dFunc).add("Function Evaluations", getFunctionEvaluations()).add("FTolSuccessCount", ftolSuccessCount));
		}
		/// <summary>
		/// Directions are visited in index order, and each line starts where the previous one
		/// ended. After each line minimization, point moves to the best point found and dFunc[i]
		/// gets the drop in f. currF is taken as f at the incoming point. The line minimizer's
		/// reported evaluations are added to this minimizer's count, and its MinimizerException is
		/// rethrown with a prefixed message.
		/// </summary>
		virtual public void minimizeOverDirectionSet(int iteration, double ftolToUse, double currF, double[] point, double[] dFunc) {
			MinimizableNd func = getFunctionToMinimize();
			getMinimizer1d().setRequiredFTol(ftolToUse);
			getMinimizer1d().setMaxIterations(getLineMinMaxIterations());
			Bracket bkt = null;
			int ptDim = func.getParameterDescs().Length;
			double postF = currF, preF = postF;

			for (int i = 0; i < ptDim; i++) {
				double[] dir = getDirection(i);

				lineMinimizable.setDirectionVector(dir);
				lineMinimizable.setZeroPoint(point);

				// Each line search uses ftolToUse/1000; from minimize with requiredFTol 1e-8 that
				// is 10*1e-8/1000 = 1e-10.
				getMinimizer1d().setRequiredFTol(ftolToUse / 1000);
				fireMinimizerEvent(new DsmEventLineMinBefore().add("Direction Index", i).add("New Direction", dir).add("Starting Point", point));
				try {
					getMinimizer1d().minimize();
				} catch (MinimizerException e) {
					throw new MinimizerException("Problem with line minimization in DirectionSetMinimizer.  Details: " + e.Message);
				}
				bkt = getMinimizer1d().getFinalBracket();
				// The bracket's inner value is the line position given to the LineMinimizable,
				// both for the new point and for postF.
				double[] nPt = lineMinimizable.getPoint(bkt.getValue());

				preF = postF;
				// dFunc[i] is positive when f decreased.
				postF = lineMinimizable.f(bkt.getValue());
				dFunc[i] = preF - postF;

				VectorArrayOps.copy(nPt, point);
				long newFunctionEvaluations = getMinimizer1d().getFunctionEvaluations();
				setFunctionEvaluations(getFunctionEvaluations() + newFunctionEvaluations);
				fireMinimizerEvent(new DsmEventLineMinAfter().add("Direction Index", i).add("New Direction", dir).add("Ending Point", point).add("Dfunc", dFunc[i]).add("Line Iterations", getMinimizer1d().getActualIterations()).add("Best F", postF).add("( Actual FTol, Required FTol )", "(" + getMinimizer1d().getActualFTol() + ", " + getMinimizer1d().getRequiredFTol() + ")"));
			}
		}
	}
}
