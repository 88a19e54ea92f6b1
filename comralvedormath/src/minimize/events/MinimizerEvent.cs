/*
 * Common EventArgs base for the minimizer and bracketer events, carrying no data.
 */
using System;

namespace com.ralvedor.math.minimize.events
{
	
	public class MinimizerEvent:EventArgs
	{
		public MinimizerEvent()
		{
		}
	}
}
