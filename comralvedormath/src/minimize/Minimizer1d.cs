namespace com.ralvedor.math.minimize
{
	using MinimizerEventSource = com.ralvedor.math.minimize.events.MinimizerEventSource;

	/// <summary>
	/// This interface describes a function minimizer.  It conceptually accepts a 
	/// Minimizable1d function (with Minimizable1d.getBracket() return a 
	/// <code>BracketDesc</code>), and minimizes it. 
	/// </summary>
	public interface Minimizer1d : Minimizer1dData, Minimizer1dInputData, Minimizer1dOutputData, MinimizerEventSource
	{
		/// <summary>
		/// Perform a minimization. </summary>
		void minimize();
	}
}
