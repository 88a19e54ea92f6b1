/*
 * Reports one completed bracketing iteration; it keeps its base's data unchanged and only prefixes
 * the ToString output with a completion heading.
 */
namespace com.ralvedor.math.minimize.events
{
	
	public class Bracketer1dIterationEvent:Bracketer1dEvent
	{
		
		public Bracketer1dIterationEvent()
		{
		}
		
		public Bracketer1dIterationEvent(com.ralvedor.math.minimize.MinimumBracketer1d bracketer, double a, double b, double c, double fa, double fb, double fc, int iterations) : base(bracketer, a, b, c, fa, fb, fc, iterations)
		{
		}
		
		public override System.String ToString()
		{
			
			return "Completed an iteration.\n" + base.ToString();
		}
	}
}
