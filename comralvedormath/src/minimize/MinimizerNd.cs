namespace com.ralvedor.math.minimize
{
	using MinimizerEventSource = com.ralvedor.math.minimize.events.MinimizerEventSource;

	/// <summary>
	/// This interface describes a function minimizer.  It conceptually accepts a 
	/// MinimizableNd function
	/// and minimizes it. 
	/// </summary>
	public interface MinimizerNd : MinimizerNdData, MinimizerNdInputData, MinimizerNdOutputData, MinimizerEventSource
	{
		/// <summary>
		/// Perform a minimization. </summary>
		void minimize();
	}
}
