/*
 * Marks the start of bracketing; it adds no data to its base and only prefixes the ToString output
 * with an initialized heading line.
 */
namespace com.ralvedor.math.minimize.events
{
	
	public class Bracketer1dInitializedEvent:Bracketer1dEvent
	{
		
		public Bracketer1dInitializedEvent()
		{
		}
		
		public Bracketer1dInitializedEvent(com.ralvedor.math.minimize.MinimumBracketer1d bracketer, double a, double b, double c, double fa, double fb, double fc, int iterations) : base(bracketer, a, b, c, fa, fb, fc, iterations)
		{
		}
		
		public override System.String ToString()
		{
			
			return "Initialized.\n" + base.ToString();
		}
	}
}
