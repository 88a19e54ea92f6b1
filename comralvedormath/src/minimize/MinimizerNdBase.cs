/*
 * Holds the inputs an n-dimensional minimizer reads (function, start point, iteration limit,
 * relative ftol and its success count, and the flags enabling each stop rule) and the results a
 * subclass writes back (final point, iterations, measured ftol, evaluation count, stop reasons). A
 * subclass implements minimize, reads the settings through the getters and records its outcome
 * through the output setters. Listener registration, event firing and event enabling are all
 * handed to one private event source. setRequiredFTolSuccesses returns void, so it cannot sit in a
 * chain of setter calls.
 */
namespace com.ralvedor.math.minimize {
	using MinimizableNd = com.ralvedor.math.function.MinimizableNd;
	using MathUtils = com.ralvedor.math.util.MathUtils;
	using MinimizerEvent = com.ralvedor.math.minimize.events.MinimizerEvent;
	using MinimizerEventSource = com.ralvedor.math.minimize.events.MinimizerEventSource;
	using MinimizerEventSourceBase = com.ralvedor.math.minimize.events.MinimizerEventSourceBase;
	using MinimizerListener = com.ralvedor.math.minimize.events.MinimizerListener;

	/// <summary>
	/// Holds inputs, stop settings and results shared by the n-dimensional minimizers; setters
	/// return this so calls can be chained.
	/// </summary>
	abstract public class MinimizerNdBase : MinimizerNd, MinimizerNdData, MinimizerNdInputData, MinimizerNdOutputData, MinimizerEventSource {
		/// <summary>
		/// Delegates to the same event source that setEventsEnabled toggles, so the enabled flag
		/// and the registered listeners both live there.
		/// </summary>
		virtual public void fireMinimizerEvent(MinimizerEvent minimizerEvent) {
			minimizerEventSource.fireMinimizerEvent(minimizerEvent);
		}
		virtual public double getActualFTol() {
			return actualFTol;
		}
		virtual public long getActualIterations() {
			return actualIterations;
		}
		/// <summary>
		/// Returns the stored array itself, not a copy, so writing into it changes the minimizer's
		/// recorded result.
		/// </summary>
		virtual public double[] getFinalPoint() {
			return finalPoint;
		}
		/// <summary>
		/// Evaluates the function again on every call; it is not cached.
		/// </summary>
		virtual public double getFinalFunction() {
			return getFunctionToMinimize().f(getFinalPoint());
		}
		virtual public long getFunctionEvaluations() {
			return functionEvaluations;
		}
		virtual public MinimizableNd getFunctionToMinimize() {
			return functionToMinimize;
		}
		/// <summary>
		/// Null means no explicit start; DirectionSetMinimizer then falls back to the function's
		/// own initial point and throws if that is null too.
		/// </summary>
		virtual public double[] getInitialPoint() {
			return initialPoint;
		}
		virtual public long getMaxIterations() {
			return maxIterations;
		}
		virtual public double getRequiredFTol() {
			return requiredFTol;
		}
		virtual public long getRequiredFTolSuccesses() {
			return requiredFTolSuccesses;
		}
		virtual public bool isStoppedOnFTol() {
			return stoppedOnFTol;
		}
		virtual public bool isStoppedOnMaxIterations() {
			return stoppedOnMaxIterations;
		}
		virtual public bool isUseFTol() {
			return useFTol;
		}
		virtual public bool isUseMaxIterations() {
			return useMaxIterations;
		}



		public abstract void minimize();

		/// <summary>
		/// FTol is relative: it is compared against requiredFTol times the size of the current function value.
		/// </summary>
		private double requiredFTol = MathUtils.getDoublePrecision();
		/// <summary>
		/// Number of ftol passes needed before the loop stops on ftol.
		/// </summary>
		private long requiredFTolSuccesses = 5;
		/// <summary>
		/// Only limits the run while useMaxIterations is true.
		/// </summary>
		private long maxIterations = 100;
		/// <summary>
		/// When false, the ftol success count no longer stops the loop, so only the iteration limit
		/// can end it.
		/// </summary>
		private bool useFTol = true;
		private bool useMaxIterations = true;
		private double[] initialPoint = null;

		/// <summary>
		/// Output fields keep the last run's values until a run overwrites them.
		/// </summary>
		private long actualIterations = 0;
		/// <summary>
		/// Infinity until a first iteration has measured a change.
		/// </summary>
		private double actualFTol = double.PositiveInfinity;
		private bool stoppedOnFTol = false;
		private bool stoppedOnMaxIterations = false;
		/// <summary>
		/// DirectionSetMinimizer resets this to 0 at the start of each run and then adds each line
		/// search's count.
		/// </summary>
		private long functionEvaluations = 0;
		private double[] finalPoint = null;

		private MinimizableNd functionToMinimize = null;

		/// <summary>
		/// Created with the object and never reassigned here, so add, remove and fire always reach
		/// the same listener list.
		/// </summary>
		private MinimizerEventSource minimizerEventSource = new MinimizerEventSourceBase();

		public MinimizerNdBase() {}

		virtual public void addMinimizerListener(MinimizerListener minimizerListener) {
			minimizerEventSource.addMinimizerListener(minimizerListener);
		}
		virtual public MinimizerNdOutputData incrementActualIterations() {
			actualIterations++;
			return this;
		}
		virtual public MinimizerNdOutputData incrementFunctionEvaluations() {
			functionEvaluations++;
			return this;
		}
		virtual public void removeMinimizerListener(MinimizerListener minimizerListener) {
			minimizerEventSource.removeMinimizerListener(minimizerListener);
		}
		virtual public MinimizerNdOutputData setActualFTol(double newActualFTol) {
			actualFTol = newActualFTol;
			return this;
		}
		virtual public MinimizerNdOutputData setActualIterations(long newActualIterations) {
			actualIterations = newActualIterations;
			return this;
		}
		/// <summary>
		/// Stores the reference without copying; DirectionSetMinimizer passes its own clone of the
		/// start point.
		/// </summary>
		virtual public MinimizerNdOutputData setFinalPoint(double[] newFinalPoint) {
			finalPoint = newFinalPoint;
			return this;
		}
		virtual public MinimizerNdOutputData setFunctionEvaluations(long newFunctionEvaluations) {
			functionEvaluations = newFunctionEvaluations;
			return this;
		}
		virtual public MinimizerNdInputData setFunctionToMinimize(MinimizableNd newFunctionToMinimize) {
			functionToMinimize = newFunctionToMinimize;
			return this;
		}
		/// <summary>
		/// The reference is kept as given; DirectionSetMinimizer clones it before moving, so the
		/// caller's array is not changed by a run.
		/// </summary>
		virtual public MinimizerNdInputData setInitialPoint(double[] newInitialPoint) {
			initialPoint = newInitialPoint;
			return this;
		}
		virtual public MinimizerNdInputData setMaxIterations(long newMaxIterations) {
			maxIterations = newMaxIterations;
			return this;
		}
		virtual public MinimizerNdInputData setRequiredFTol(double newRequiredFTol) {
			requiredFTol = newRequiredFTol;
			return this;
		}
		virtual public void setRequiredFTolSuccesses(long newRequiredFTolSuccesses) {
			requiredFTolSuccesses = newRequiredFTolSuccesses;
		}
		virtual public MinimizerNdOutputData setStoppedOnFTol(bool newStoppedOnFTol) {
			stoppedOnFTol = newStoppedOnFTol;
			return this;
		}
		virtual public MinimizerNdOutputData setStoppedOnMaxIterations(bool newStoppedOnMaxIterations) {
			stoppedOnMaxIterations = newStoppedOnMaxIterations;
			return this;
		}
		virtual public MinimizerNdInputData setUseFTol(bool newUseFTol) {
			useFTol = newUseFTol;
			return this;
		}
		virtual public MinimizerNdInputData setUseMaxIterations(bool newUseMaxIterations) {
			useMaxIterations = newUseMaxIterations;
			return this;
		}
		virtual public bool isEventsEnabled() {
			return minimizerEventSource.isEventsEnabled();
		}
		virtual public void setEventsEnabled(bool enableEvents) {
			minimizerEventSource.setEventsEnabled(enableEvents);
		}
	}
}
