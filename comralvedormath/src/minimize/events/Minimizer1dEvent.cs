/*
 * Carries what a one-dimensional minimizer reports at a step: the minimizer itself, the current
 * bracket and the best function value found so far. The constructor routes each value through the
 * virtual setters. ToString reads the iteration counts and tolerances live from the minimizer, so
 * it shows the minimizer's state at the moment the string is built, not when the event was made.
 */
using System;
using Bracket = com.ralvedor.math.util.Bracket;
namespace com.ralvedor.math.minimize.events
{
	
	public class Minimizer1dEvent:MinimizerEvent
	{
		private com.ralvedor.math.minimize.Minimizer1d minimizer1d = null;
		private Bracket currentBracket = null;
		/// <summary>
		/// Stays at zero until set, so an event made with the empty constructor reports 0 as its
		/// best value.
		/// </summary>
		private double currentBestFunctionEvaluation = 0;
		
		public Minimizer1dEvent()
		{
		}
		
		public Minimizer1dEvent(com.ralvedor.math.minimize.Minimizer1d minimizer1d, Bracket currentBracket, double currentBestFunctionEval)
		{
			setMinimizer1d(minimizer1d);
			setCurrentBracket(currentBracket);
			setCurrentBestFunctionEvaluation(currentBestFunctionEval);
		}
		
		public virtual double getCurrentBestFunctionEvaluation()
		{
			return currentBestFunctionEvaluation;
		}
		
		public virtual Bracket getCurrentBracket()
		{
			return currentBracket;
		}
		
		public virtual com.ralvedor.math.minimize.Minimizer1d getMinimizer1d()
		{
			return minimizer1d;
		}
		
		public virtual void  setCurrentBestFunctionEvaluation(double newCurrentBestFunctionEvaluation)
		{
			currentBestFunctionEvaluation = newCurrentBestFunctionEvaluation;
		}
		
		public virtual void  setCurrentBracket(Bracket newCurrentBracket)
		{
			currentBracket = newCurrentBracket;
		}
		
		public virtual void  setMinimizer1d(com.ralvedor.math.minimize.Minimizer1d newMinimizer1d)
		{
			minimizer1d = newMinimizer1d;
		}
		public override System.String ToString()
		{
            // Needs a non-null minimizer because each of its getters is called here; the bracket
            // is appended through its own ToString, and a null bracket leaves that field empty.
            String retVal =
                GetType().FullName + "\n" +
                "Bracket: " + getCurrentBracket() + "\n" +
                "f(xmin): " + getCurrentBestFunctionEvaluation() + "\n" +
                "Iterations (current, max): (" +
                getMinimizer1d().getActualIterations() + ", " +
                getMinimizer1d().getMaxIterations() + ")\n" +
                "Tol (current, required):   (" +
                getMinimizer1d().getActualTol() + ", " +
                getMinimizer1d().getRequiredTol() + ")\n" +
                "FTol: (current, required): (" +
                getMinimizer1d().getActualFTol() + ", " +
                getMinimizer1d().getRequiredFTol() + ")\n";
			return retVal;
		}
	}
}
