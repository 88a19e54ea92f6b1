/*
 * Marks the end of bracketing; it stores the same data as its base and only changes ToString,
 * prefixing a finished heading line.
 */
namespace com.ralvedor.math.minimize.events
{
	
	public class Bracketer1dFinishedEvent:Bracketer1dEvent
	{
		
		public Bracketer1dFinishedEvent()
		{
		}
		
		public Bracketer1dFinishedEvent(com.ralvedor.math.minimize.MinimumBracketer1d bracketer, double a, double b, double c, double fa, double fb, double fc, int iterations) : base(bracketer, a, b, c, fa, fb, fc, iterations)
		{
		}
		
		public override System.String ToString()
		{
			
			return "Finished bracketing minimum.\n" + base.ToString();
		}
	}
}
