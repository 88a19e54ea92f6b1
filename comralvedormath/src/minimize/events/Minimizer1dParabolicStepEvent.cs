/*
 * Reports an iteration that took a parabolic interpolation step; like its golden-section sibling
 * it adds no data or text.
 */
namespace com.ralvedor.math.minimize.events
{
	
	public class Minimizer1dParabolicStepEvent:Minimizer1dIterationEvent
	{
		
		public Minimizer1dParabolicStepEvent()
		{
		}
		
		public Minimizer1dParabolicStepEvent(com.ralvedor.math.minimize.Minimizer1d minimizer1d, com.ralvedor.math.util.Bracket currentBracket, double currentBestFunctionEval) : base(minimizer1d, currentBracket, currentBestFunctionEval)
		{
		}
	}
}
