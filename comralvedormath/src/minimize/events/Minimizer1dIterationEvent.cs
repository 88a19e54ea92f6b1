/*
 * Common parent of the golden-section and parabolic step events, so a listener can handle any
 * iteration with one type check.
 */
namespace com.ralvedor.math.minimize.events
{
	
	public class Minimizer1dIterationEvent:Minimizer1dEvent
	{
		
		public Minimizer1dIterationEvent()
		{
		}
		
		public Minimizer1dIterationEvent(com.ralvedor.math.minimize.Minimizer1d minimizer1d, com.ralvedor.math.util.Bracket currentBracket, double currentBestFunctionEval) : base(minimizer1d, currentBracket, currentBestFunctionEval)
		{
		}
	}
}
