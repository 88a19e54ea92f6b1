/*
 * Reports an iteration that took a golden-section step; it only narrows the iteration event type
 * and adds no data or text.
 */
namespace com.ralvedor.math.minimize.events
{
	
	public class Minimizer1dGoldenSectionStepEvent:Minimizer1dIterationEvent
	{
		public Minimizer1dGoldenSectionStepEvent()
		{
		}
		
		public Minimizer1dGoldenSectionStepEvent(com.ralvedor.math.minimize.Minimizer1d minimizer1d, com.ralvedor.math.util.Bracket currentBracket, double currentBestFunctionEval) : base(minimizer1d, currentBracket, currentBestFunctionEval)
		{
		}
	}
}
