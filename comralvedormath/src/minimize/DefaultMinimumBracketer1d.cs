/*
 * Finds three points around a minimum of a one-dimensional function, starting from the two ends of
 * a given interval and walking downhill. getBracket needs a function and start interval first, set
 * through the setters or the two-argument constructor. It evaluates both ends, then moves a triple
 * of points outward by golden-ratio steps and capped parabolic jumps until the middle value is no
 * higher than the outer one, and wraps the triple in a Bracket. Each NaN value goes through
 * MathUtils.NaNBackup. Initialized, iteration and finished events go out through the delegated
 * MinimizerEventSourceBase.
 */
namespace com.ralvedor.math.minimize {
	using Scalar1d = com.ralvedor.math.function.Scalar1d;
	using Parabola = com.ralvedor.math.functions.Parabola;
	using Bracket = com.ralvedor.math.util.Bracket;
	using Interval = com.ralvedor.math.util.Interval;
	using MathUtils = com.ralvedor.math.util.MathUtils;
	using MinimizerEvent = com.ralvedor.math.minimize.events.MinimizerEvent;
	using MinimizerEventSource = com.ralvedor.math.minimize.events.MinimizerEventSource;
	using MinimizerEventSourceBase = com.ralvedor.math.minimize.events.MinimizerEventSourceBase;
	using MinimizerListener = com.ralvedor.math.minimize.events.MinimizerListener;

	public class DefaultMinimumBracketer1d : MinimumBracketer1d, MinimizerEventSource {
		virtual public void fireMinimizerEvent(MinimizerEvent minimizerEvent) {
			eventSource.fireMinimizerEvent(minimizerEvent);
		}
		/// <summary>
		/// Throws BracketerException in these cases: the function or start interval is missing,
		/// both start values are NaN, a NaNBackup call returns false, or the inner point lands
		/// outside the final bounds. Otherwise it returns the outer points as the Interval and the
		/// inner point as the value.
		/// </summary>
		virtual public Bracket getBracket() {
			Scalar1d function;
			if ((function = getFunction()) == null) {
				throw new BracketerException("Can't find bracket because no function has been set.");
			}
			if (getInitialSearchPoints() == null) {
				throw new BracketerException("Can't find bracket because no initial search ponts have been set.");
			}
			double limitPoint = getExtrapolationLimitFactor();
			Parabola p = new Parabola();
			// Get initial points.
			double minPoint = getInitialSearchPoints().getLo();
			double midPoint = getInitialSearchPoints().getHi();
			double minValue = function.f(minPoint);
			double midValue = function.f(midPoint);
			bool minGood = !double.IsNaN(minValue);
			bool midGood = !double.IsNaN(midValue);
			if (!minGood && !midGood) {
				throw new BracketerException("Neither supplied initial points are good in the Defaul Minimum Bracketer.");
			}
			// Only one start value is NaN here. The good point is passed first and the bad one
			// second, and the bool result says whether a usable point and value came back.
			if (minGood && !midGood) {
				midGood = MathUtils.NaNBackup(minPoint, midPoint, function, maxAllowedNaNBackupAttempts, out midPoint, out midValue);
			} else if (midGood && !minGood) {
				minGood = MathUtils.NaNBackup(midPoint, minPoint, function, maxAllowedNaNBackupAttempts, out minPoint, out minValue);
			}
			if (!minGood || !midGood) {
				throw new BracketerException("Couldn't back out of the invalid range of the function to make the initial points both be good.");
			}
			// After the swap midValue <= minValue, so the search always heads from minPoint
			// through midPoint, downhill; for example, lo=0 with f=1 and hi=1 with f=3 become
			// minPoint=1, midPoint=0.
			if (midValue > minValue) {
				double swap = minPoint;
				minPoint = midPoint;
				midPoint = swap;
				swap = minValue;
				minValue = midValue;
				midValue = swap;
			}
			// First outer guess is 1+Gold (about 1.618) times the last step beyond midPoint:
			// minPoint=0 and midPoint=1 give maxPoint = 1 + 1.618*1 = 2.618.
			double maxPoint = midPoint + (1d + GoldenRatioConstants.Gold) * (midPoint - minPoint);
			double maxValue;
			if (!MathUtils.NaNBackup(midPoint, maxPoint, function, maxAllowedNaNBackupAttempts, out maxPoint, out maxValue)) {
				throw new BracketerException("Failed to bracket minimum because cannot back up to a function point good point.");
			}
			fireMinimizerEvent(new com.ralvedor.math.minimize.events.Bracketer1dInitializedEvent(this, minPoint, midPoint, maxPoint, minValue, midValue, maxValue, 0));
			int eventIteration = 0;
			double parabolaVertex, parabolaValue;

			// While the outer value is still lower, the minimum lies further out and the triple
			// keeps moving; the loop ends once midValue <= maxValue.
			while (midValue > maxValue) {
				p.setPointsThrough(minPoint, minValue, midPoint, midValue, maxPoint, maxValue);
				parabolaVertex = p.getVertexX();
				// Parabolic jumps past maxPoint are capped at extrapolationLimitFactor times the
				// last step; with the default 100, midPoint=1 and maxPoint=2 put the cap at 101.
				double parabolaLimit = midPoint + limitPoint * (maxPoint - midPoint);
				// Vertex strictly between midPoint and maxPoint. If its value is below maxValue,
				// it is below both neighbours, so (midPoint, vertex, maxPoint) is returned. If its
				// value is above midValue, (minPoint, midPoint, vertex) is returned. Otherwise a
				// golden step past maxPoint is taken instead.
				if (MathUtils.isStrictlyOrdered(midPoint, parabolaVertex, maxPoint)) {
					if (!MathUtils.NaNBackup(maxPoint, parabolaVertex, function, maxAllowedNaNBackupAttempts, out parabolaVertex, out parabolaValue)) {
						throw new BracketerException("Failed to bracket minimum because cannot back up to a function point good point.");
					}
					if (parabolaValue < maxValue) {
						minPoint = midPoint;
						midPoint = parabolaVertex;
						minValue = midValue;
						midValue = parabolaValue;
						try {
							fireMinimizerEvent(new com.ralvedor.math.minimize.events.Bracketer1dFinishedEvent(this, minPoint, midPoint, maxPoint, minValue, midValue, maxValue, eventIteration++));
							return new Bracket(new Interval(minPoint, maxPoint), midPoint);
						} catch (Bracket.ValueNotInIntervalException) {
							throw new BracketerException("Bad bracketing triple: (" + minPoint + ", " + midPoint + ", " + maxPoint + ")");
						}
					} else if (parabolaValue > midValue) {
						maxPoint = parabolaVertex;
						maxValue = parabolaValue;
						try {
							fireMinimizerEvent(new com.ralvedor.math.minimize.events.Bracketer1dFinishedEvent(this, minPoint, midPoint, maxPoint, minValue, midValue, maxValue, eventIteration++));
							return new Bracket(new Interval(minPoint, maxPoint), midPoint);
						} catch (Bracket.ValueNotInIntervalException) {
							throw new BracketerException("Bad triple bracketing triple: (" + minPoint + ", " + midPoint + ", " + maxPoint + ")");
						}
					} else {
						parabolaVertex = maxPoint + (1d + GoldenRatioConstants.Gold) * (maxPoint - midPoint);
						if (!MathUtils.NaNBackup(maxPoint, parabolaVertex, function, maxAllowedNaNBackupAttempts, out parabolaVertex, out parabolaValue)) {
							throw new BracketerException("Failed to bracket minimum because cannot back up to a function point good point.");
						}
					}
				} else if (MathUtils.isStrictlyOrdered(maxPoint, parabolaVertex, parabolaLimit)) {
					// Vertex between maxPoint and the cap. If it is still lower than maxValue, the
					// triple advances onto it and a golden step beyond it is evaluated. Otherwise
					// the vertex becomes the new outer point in the shift below, and a higher
					// value there ends the loop.
					if (!MathUtils.NaNBackup(maxPoint, parabolaVertex, function, maxAllowedNaNBackupAttempts, out parabolaVertex, out parabolaValue)) {
						throw new BracketerException("Failed to bracket minimum because cannot back up to a function point good point.");
					}
					if (parabolaValue < maxValue) {
						minPoint = midPoint;
						midPoint = maxPoint;
						maxPoint = parabolaVertex;
						parabolaVertex = maxPoint + (1d + GoldenRatioConstants.Gold) * (maxPoint - midPoint);
						midValue = maxValue;
						maxValue = parabolaValue;
						if (!MathUtils.NaNBackup(maxPoint, parabolaVertex, function, maxAllowedNaNBackupAttempts, out parabolaVertex, out parabolaValue)) {
							throw new BracketerException("Failed to bracket minimum because cannot back up to a function point good point.");
						}
					}
				} else if (MathUtils.isOrdered(maxPoint, parabolaLimit, parabolaVertex)) {
					parabolaVertex = parabolaLimit;
					if (!MathUtils.NaNBackup(maxPoint, parabolaVertex, function, maxAllowedNaNBackupAttempts, out parabolaVertex, out parabolaValue)) {
						throw new BracketerException("Failed to bracket minimum because cannot back up to a function point good point.");
					}
					if (parabolaValue < maxValue) {
						minPoint = midPoint;
						midPoint = maxPoint;
						maxPoint = parabolaVertex;
						parabolaVertex = maxPoint + (1d + GoldenRatioConstants.Gold) * (maxPoint - midPoint);
						midValue = maxValue;
						maxValue = parabolaValue;
						if (!MathUtils.NaNBackup(maxPoint, parabolaVertex, function, maxAllowedNaNBackupAttempts, out parabolaVertex, out parabolaValue)) {
							throw new BracketerException("Failed to bracket minimum because cannot back up to a function point good point.");
						}
					}
				} else {
					// Any vertex position not matched above: the parabola is ignored and a plain
					// golden step past maxPoint is used.
					parabolaVertex = maxPoint + (1d + GoldenRatioConstants.Gold) * (maxPoint - midPoint);
					if (!MathUtils.NaNBackup(maxPoint, parabolaVertex, function, maxAllowedNaNBackupAttempts, out parabolaVertex, out parabolaValue)) {
						throw new BracketerException("Failed to bracket minimum because cannot back up to a function point good point.");
					}
				}
				// Update points.
				minPoint = midPoint;
				// With the line above, this drops the oldest point and makes the newest evaluated
				// point maxPoint, keeping the three in search order.
				midPoint = maxPoint;
				maxPoint = parabolaVertex;
				minValue = midValue;
				midValue = maxValue;
				maxValue = parabolaValue;
				eventIteration++;  // Iteration is as good as any count.
				fireMinimizerEvent(new com.ralvedor.math.minimize.events.Bracketer1dIterationEvent(this, minPoint, midPoint, maxPoint, minValue, midValue, maxValue, eventIteration));
			}
			// Interval sorts its ends, so a search that moved leftward still gives lo < hi.
			// Bracket throws if midPoint falls outside them.
			try {
				fireMinimizerEvent(new com.ralvedor.math.minimize.events.Bracketer1dFinishedEvent(this, minPoint, midPoint, maxPoint, minValue, midValue, maxValue, eventIteration));
				return new Bracket(new Interval(minPoint, maxPoint), midPoint);
			} catch (Bracket.ValueNotInIntervalException) {
				throw new BracketerException("Bad triple bracketing triple: (" + minPoint + ", " + midPoint + ", " + maxPoint + ")");
			}
		}
		virtual public bool isEventsEnabled() {
			return eventSource.isEventsEnabled();
		}
		virtual public void setEventsEnabled(bool enableEvents) {
			eventSource.setEventsEnabled(enableEvents);
		}
		virtual public Scalar1d getFunction() {
			return this.function;
		}
		virtual public void setFunction(Scalar1d newFunction) {
			this.function = newFunction;
		}
		virtual public Interval getInitialSearchPoints() {
			return this.initialSearchPoints;
		}
		virtual public void setInitialSearchPoints(Interval newInitialSearchPoints) {
			this.initialSearchPoints = newInitialSearchPoints;
		}
		virtual public double getExtrapolationLimitFactor() {
			return this.extrapolationLimitFactor;
		}
		virtual public void setExtrapolationLimitFactor(double newExtrapolationLimitFactor) {
			this.extrapolationLimitFactor = newExtrapolationLimitFactor;
		}



		/// <summary>
		/// Attempt limit passed to every NaNBackup call.
		/// </summary>
		private const int maxAllowedNaNBackupAttempts = 65;
		private Scalar1d function = null;
		private Interval initialSearchPoints = null;
		/// <summary>
		/// Default multiplier for parabolaLimit.
		/// </summary>
		private double extrapolationLimitFactor = 100;

		/// <summary>
		/// Listener, enable and fire calls are all delegated to this object.
		/// </summary>
		internal MinimizerEventSourceBase eventSource = new MinimizerEventSourceBase();

		public DefaultMinimumBracketer1d() {}
		/// <summary>
		/// Same as the empty constructor followed by setFunction and setInitialSearchPoints.
		/// </summary>
		public DefaultMinimumBracketer1d(Scalar1d function, Interval initialSearchPoints) {
			setFunction(function);
			setInitialSearchPoints(initialSearchPoints);
		}

		virtual public void addMinimizerListener(MinimizerListener minimizerListener) {
			eventSource.addMinimizerListener(minimizerListener);
		}
		virtual public void removeMinimizerListener(MinimizerListener minimizerListener) {
			eventSource.removeMinimizerListener(minimizerListener);
		}
	}
}
