namespace com.ralvedor.math.minimize
{
	using Scalar1d = com.ralvedor.math.function.Scalar1d;
	using MinimizerEventSource = com.ralvedor.math.minimize.events.MinimizerEventSource;
	using Bracket = com.ralvedor.math.util.Bracket;
	using Interval = com.ralvedor.math.util.Interval;

	/// <summary>
	/// This interface describes a class used for finding a bracket over a certain function.  The bracket <i>b</i> points
	/// towards a local minimum of a function f, if
	/// <P>
	/// f(b.[0]) > f(b.midpoint()) < f(b.[1])
	/// </summary>
	public interface MinimumBracketer1d : MinimizerEventSource
	{
		/// <summary>
		/// Initially null if null is passed into the bracketer and the bracketing
		/// hasn't yet been done.  If there's an exception, however, and the bracket has been modified,
		/// it will return the last good bracket value.
		/// </summary>
		Bracket getBracket();

		/// <summary>
		/// A function and initial search points must be set before bracketing.
		/// </summary>
		Scalar1d getFunction();

		/// <summary>
		/// The two ends of this interval start the bracket search. getBracket stays null until a
		/// search has run, unless a bracket was supplied.
		/// </summary>
		Interval getInitialSearchPoints();

		void setFunction(Scalar1d function);

		void setInitialSearchPoints(Interval interval);
	}
}
