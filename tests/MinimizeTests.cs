/*
 * Exercises the minimizers on functions with known minima: Brent's one-dimensional search on a
 * parabola with its minimum at 3, and Powell's search on a bowl with its minimum at (1, 2).
 * Listeners count the events a run raises and may remove themselves from inside the callback. The
 * Powell helper sets the function, a tolerance on f and an iteration cap, and each test changes
 * only what it checks before calling minimize and reading the final point and stopping flags.
 */
using System;
using com.ralvedor.math.function;
using com.ralvedor.math.minimize;
using com.ralvedor.math.minimize.events;
using com.ralvedor.math.util;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The minimizers of com.ralvedor.math.minimize, which the fits run through.
	/// </summary>
	public class MinimizeTests
	{
		/// <summary>(x-3)^2 + 1, with no bracket of its own, so the bracketer finds one.</summary>
		class Parabola1d : Minimizable1d
		{
			public double f(double x) { return (x - 3) * (x - 3) + 1; }
			public Bracket getBracket() { return null; }
		}

		/// <summary>(x0-1)^2 + (x1-2)^2 + offset, started at (0, 0).</summary>
		class Bowl : MinimizableNd
		{
			/// <summary>
			/// Added to f, it moves the minimum value to offset without moving its position, so
			/// stopping can be tested on positive and negative values.
			/// </summary>
			readonly double offset;
			public Bowl(double offset) { this.offset = offset; }
			public double f(double[] x) { return (x[0] - 1) * (x[0] - 1) + (x[1] - 2) * (x[1] - 2) + offset; }
			public ParameterDesc[] getParameterDescs() { return new ParameterDesc[] { new DefaultParameterDesc(), new DefaultParameterDesc() }; }
			public double[] getInitialPoint() { return new double[] { 0, 0 }; }
		}

		class Listener : MinimizerListener
		{
			public int events;
			public MinimizerEventSource unsubscribeFrom;
			public void minimizerEventOccurred(MinimizerEvent e)
			{
				events++;
				// Removing itself on the first event leaves the count at one, which the
				// unsubscribe test relies on.
				if (unsubscribeFrom != null)
					unsubscribeFrom.removeMinimizerListener(this);
			}
		}

		static PowellHeuristicMinimizer Powell(double offset)
		{
			PowellHeuristicMinimizer minimizer = new PowellHeuristicMinimizer();
			minimizer.setFunctionToMinimize(new Bowl(offset));
			minimizer.setRequiredFTol(1e-10);
			// The cap of 1000 is far above what the bowl needs, so a run that ends early has
			// stopped on the f tolerance.
			minimizer.setMaxIterations(1000);
			return minimizer;
		}

		[Fact]
		public void BrentFindsTheMinimumAndTellsItsListeners()
		{
			BrentMinimizer brent = new BrentMinimizer();
			brent.setFunctionToMinimize(new Parabola1d());
			Listener listener = new Listener();
			brent.addMinimizerListener(listener);
			brent.minimize();
			Assert.Equal(3, brent.getFinalBracket().getValue(), 4);
			Assert.True(listener.events > 1);

			int events = listener.events;
			// With events off, a second run must leave the count unchanged.
			brent.setEventsEnabled(false);
			brent.minimize();
			Assert.Equal(events, listener.events);
		}

		[Fact]
		public void AListenerMayUnsubscribeInItsCallback()
		{
			BrentMinimizer brent = new BrentMinimizer();
			brent.setFunctionToMinimize(new Parabola1d());
			Listener listener = new Listener();
			listener.unsubscribeFrom = brent;
			brent.addMinimizerListener(listener);
			brent.minimize();
			Assert.Equal(1, listener.events);
			Assert.Equal(3, brent.getFinalBracket().getValue(), 4);
		}

		[Fact]
		public void PowellReachesTheBowlMinimumAndStopsOnFTolWhateverTheSignOfF()
		{
			// An offset of -10 makes every f near the minimum negative, and the f tolerance must
			// still end the run.
			foreach (double offset in new[] { 10.0, -10.0 })
			{
				PowellHeuristicMinimizer minimizer = Powell(offset);
				minimizer.minimize();
				Assert.Equal(1, minimizer.getFinalPoint()[0], 4);
				Assert.Equal(2, minimizer.getFinalPoint()[1], 4);
				Assert.True(minimizer.isStoppedOnFTol());
				Assert.False(minimizer.isStoppedOnMaxIterations());
				Assert.True(minimizer.getActualIterations() < 100);
			}
		}

		[Fact]
		public void ALineGivesBackThePositionOfItsPoints()
		{
			// Points are the zero point plus parameter times direction: (1, 1) + 1.5 * (2, 0) =
			// (4, 1), and getParameter maps that back to 1.5.
			LineMinimizable line = new LineMinimizable(new Bowl(0));
			line.setZeroPoint(new double[] { 1, 1 });
			line.setDirectionVector(new double[] { 2, 0 });
			Assert.Equal(1.5, line.getParameter(line.getPoint(1.5)), 12);
			Assert.Equal(new double[] { 4, 1 }, line.getPoint(1.5));
		}

		[Fact]
		public void ABracketMovesToANewIntervalAroundItsNewValue()
		{
			Bracket bracket = new Bracket(new Interval(0, 1), 0.5);
			bracket.set(new Interval(2, 3), 2.5);
			Assert.Equal(2.5, bracket.getValue());
			Assert.Equal(3, bracket.getBounds().getHi());
			// The value 6 lies outside [4, 5], so set throws.
			Assert.Throws<Bracket.ValueNotInIntervalException>(() => bracket.set(new Interval(4, 5), 6));
		}

		[Fact]
		public void PowellStopsOnMaxIterationsWhenOnlyThatIsOn()
		{
			PowellHeuristicMinimizer minimizer = Powell(10);
			// With the f tolerance off, only the cap of 3 can end the run, so exactly 3 iterations
			// are counted.
			minimizer.setUseFTol(false);
			minimizer.setMaxIterations(3);
			minimizer.minimize();
			Assert.True(minimizer.isStoppedOnMaxIterations());
			Assert.False(minimizer.isStoppedOnFTol());
			Assert.Equal(3, minimizer.getActualIterations());
		}
	}
}
