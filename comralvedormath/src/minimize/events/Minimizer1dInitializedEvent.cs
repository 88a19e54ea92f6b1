/*
 * Reports that minimization has started; it adds nothing to its base, so listeners tell it apart
 * only by its type.
 */
namespace com.ralvedor.math.minimize.events
{
	
	public class Minimizer1dInitializedEvent:Minimizer1dEvent
	{
		
		public Minimizer1dInitializedEvent()
		{
		}
		
		public Minimizer1dInitializedEvent(com.ralvedor.math.minimize.Minimizer1d minimizer1d, com.ralvedor.math.util.Bracket currentBracket, double currentBestFunctionEval) : base(minimizer1d, currentBracket, currentBestFunctionEval)
		{
		}
	}
}
