/*
 * Reports the end of minimization and adds the recorded stop reason to the base text.
 */
namespace com.ralvedor.math.minimize.events
{
	
	public class Minimizer1dFinishedEvent:Minimizer1dEvent
	{
		
		public Minimizer1dFinishedEvent()
		{
		}
		
		public Minimizer1dFinishedEvent(com.ralvedor.math.minimize.Minimizer1d minimizer1d, com.ralvedor.math.util.Bracket currentBracket, double currentBestFunctionEval) : base(minimizer1d, currentBracket, currentBestFunctionEval)
		{
		}
		
		public override System.String ToString()
		{
			System.String s = "";
			// Only the first set flag is named, checked in the order FTol, then max iterations,
			// then Tol; with none set the last line is empty.
			if (getMinimizer1d().isStoppedOnFTol())
				s = "Stopped on FTol.";
			else if (getMinimizer1d().isStoppedOnMaxIterations())
				s = "Stopped on MaxIterations.";
			else if (getMinimizer1d().isStoppedOnTol())
				s = "Stopped on Tol.";
			return base.ToString() + "\n" + s;
		}
	}
}
