using System;
using Bracket = com.ralvedor.math.util.Bracket;
using Minimizable1d = com.ralvedor.math.function.Minimizable1d;
using Minimizer1dEvent = com.ralvedor.math.minimize.events.Minimizer1dEvent;
using MinimizerEvent = com.ralvedor.math.minimize.events.MinimizerEvent;
using MinimizerEventSource = com.ralvedor.math.minimize.events.MinimizerEventSource;
using MinimizerEventSourceBase = com.ralvedor.math.minimize.events.MinimizerEventSourceBase;
using MinimizerListener = com.ralvedor.math.minimize.events.MinimizerListener;
using MathUtils = com.ralvedor.math.util.MathUtils;
namespace com.ralvedor.math.minimize
{
	
	/// <summary> A base for 1d minimizers.  This makes things easier for implementors.</summary>
	
	public abstract class Minimizer1dBase:Minimizer1d, Minimizer1dData, Minimizer1dInputData, Minimizer1dOutputData, MinimizerEventSource
	{
        /// <summary>
        /// Default stopping values: ftol is the machine precision, and tol is sqrt(1e-10) = 1e-5.
        /// </summary>
        private void InitBlock()
        {
            requiredFTol = MathUtils.getDoublePrecision();
            requiredTol = System.Math.Sqrt(1e-10);
        }
		private long maxIterations = 100;
		private bool useFTol = true;
		private bool useTol = true;
		private bool useMaxIterations = true;
		private Bracket finalBracket = null;
		private double requiredFTol, requiredTol;
		private long actualIterations = 0;
		private double actualFTol = 0.0;
		private double actualTol = 0.0;
		private bool stoppedOnFTol = false;
		private bool stoppedOnTol = false;
		private bool stoppedOnMaxIterations = false;
		private long functionEvaluations = 0;
		private Minimizable1d functionToMinimize = null;
		private MinimizerEventSource minimizerEventSource = new MinimizerEventSourceBase();
        public Minimizer1dBase() { InitBlock(); }

		public virtual void  addMinimizerListener(MinimizerListener minimizerListener)
		{
			getMinimizerEventSource().addMinimizerListener(minimizerListener);
		}

        /// <summary>
        /// When the Bracket is set, the minimizer gets information about the
        /// bracket (e.g. the points in it and their values, function evaluations
        /// spent getting a the bracket, etc.).  However, this does not automatically
        /// set the information for the output (e.g. final bracket, actual tol, etc.).
        /// So a derived class must call this on the initial tol when it sets the
        /// bracket.
        /// They must call it on the final brackets that they have found throughout
        /// the minimization process, and (notably) on the final bracket just before
        /// minimize() returns.
        /// </summary>
		public virtual double computeFTol(double fend1, double fmid, double fend2)
		{
            double fTol = System.Math.Abs((fend1 + fend2) / 2.0 - fmid);
			return fTol;
		}
		
        /// <summary>
        /// When the Bracket is set, the minimizer gets information about the
        /// bracket (e.g. the points in it and their values, function evaluations
        /// spent getting a the bracket, etc.).  However, this does not automatically
        /// set the information for the output (e.g. final bracket, actual tol, etc.).
        /// So a derived class must call this on the initial tol when it sets the
        /// bracket.
        /// They must call it on the final brackets that they have found throughout
        /// the minimization process, and (notably) on the final bracket just before
        /// minimize() returns.
        /// </summary>
		public virtual double computeTol(double xa, double xb)
		{
            return System.Math.Abs(xa - xb);
		}
		
		public virtual void  fireMinimizerEvent(MinimizerEvent minimizerEvent)
		{
			getMinimizerEventSource().fireMinimizerEvent(minimizerEvent);
		}
		
		public virtual double getActualFTol()
		{
			return actualFTol;
		}
		
		public virtual long getActualIterations()
		{
			return actualIterations;
		}
		
		public virtual double getActualTol()
		{
			return actualTol;
		}
		
		public virtual Bracket getFinalBracket()
		{
			return finalBracket;
		}
		
		public virtual long getFunctionEvaluations()
		{
			return functionEvaluations;
		}
		
		public virtual Minimizable1d getFunctionToMinimize()
		{
			return functionToMinimize;
		}

		public virtual long getMaxIterations()
		{
			return maxIterations;
		}

        protected internal virtual MinimizerEventSource getMinimizerEventSource()
        {
            return minimizerEventSource;
        }

		public virtual double getRequiredFTol()
		{
			return requiredFTol;
		}
		
		public virtual double getRequiredTol()
		{
			return requiredTol;
		}
		
        /// <summary>
        /// Convencience method that increments the current iteration counter.
        /// </summary>
		public virtual Minimizer1dOutputData incrementActualIterations()
		{
            actualIterations++;
			return this;
		}
		
        /// <summary>
        /// Convencience method that increments the number of function 
        /// evaluations.
        /// </summary>
		public virtual Minimizer1dOutputData incrementFunctionEvaluations()
		{
			functionEvaluations++;
			return this;
		}
		
		public virtual bool isEventsEnabled()
		{
			return getMinimizerEventSource().isEventsEnabled();
		}
		
        /// <summary>
        /// True if this minimizer stopped because it got within its tolerance of
        /// the true minimum, as supplied by the Minimizable1d.
        /// </summary>
		public virtual bool isStoppedOnFTol()
		{
			return stoppedOnFTol;
		}

		public virtual bool isStoppedOnMaxIterations()
		{
			return stoppedOnMaxIterations;
		}
		
        /// <summary>
        /// True if this minimizer stopped because the bracketing interval got as 
        /// small as it wanted it.
        /// </summary>
		public virtual bool isStoppedOnTol()
		{
			return stoppedOnTol;
		}
		
		public virtual bool isUseFTol()
		{
			return useFTol;
		}
		
		public virtual bool isUseMaxIterations()
		{
			return useMaxIterations;
		}
		
		public virtual bool isUseTol()
		{
			return useTol;
		}
		
		
		/// <summary>
		/// Common-sense implementation.  Derived classes must still overwrite this.
		/// </summary>
        public virtual void minimize()
        {
        }
		
		public virtual void  removeMinimizerListener(MinimizerListener minimizerListener)
		{
			getMinimizerEventSource().removeMinimizerListener(minimizerListener);
		}

		public virtual Minimizer1dOutputData setActualFTol(double newActualFTol)
		{
            actualFTol = newActualFTol;
			return this;
		}

		public virtual Minimizer1dOutputData setActualIterations(long newActualIterations)
		{
			actualIterations = newActualIterations;
			return this;
		}
		
		public virtual Minimizer1dOutputData setActualTol(double newActualTol)
		{
			actualTol = newActualTol;
			return this;
		}
		
        public virtual void setEventsEnabled(bool enableEvents)
        {
            getMinimizerEventSource().setEventsEnabled(enableEvents);
        }
		
		public virtual Minimizer1dOutputData setFinalBracket(Bracket newBracket)
		{
			finalBracket = newBracket;
			return this;
		}
		
		public virtual Minimizer1dOutputData setFunctionEvaluations(long newFunctionEvaluations)
		{
			functionEvaluations = newFunctionEvaluations;
			return this;
		}

		public virtual Minimizer1dInputData setFunctionToMinimize(Minimizable1d newFunctionToMinimize)
		{
			functionToMinimize = newFunctionToMinimize;
			return this;
		}

        public virtual Minimizer1dInputData setMaxIterations(long newMaxIterations)
        {
            maxIterations = newMaxIterations;
            return this;
        }

        protected internal virtual void setMinimizerEventSource(MinimizerEventSource newMinimizerEventSource)
        {
            minimizerEventSource = newMinimizerEventSource;
        }

        public virtual Minimizer1dInputData setRequiredFTol(double newRequiredFTol)
		{
			requiredFTol = newRequiredFTol;
			return this;
		}

        public virtual Minimizer1dInputData setRequiredTol(double newRequiredTol)
		{
			requiredTol = newRequiredTol;
			return this;
		}
		
		public virtual Minimizer1dOutputData setStoppedOnFTol(bool b)
		{
			stoppedOnFTol = b;
			return this;
		}
		
		public virtual Minimizer1dOutputData setStoppedOnMaxIterations(bool b)
		{
			stoppedOnMaxIterations = b;
			return this;
		}
		
		public virtual Minimizer1dOutputData setStoppedOnTol(bool b)
		{
			stoppedOnTol = b;
			return this;
		}
		
		public virtual Minimizer1dInputData setUseFTol(bool a)
		{
			useFTol = a;
			return this;
		}
		
		public virtual Minimizer1dInputData setUseMaxIterations(bool a)
		{
			useMaxIterations = a;
			return this;
		}
		
		public virtual Minimizer1dInputData setUseTol(bool a)
		{
			useTol = a;
			return this;
		}

	}
}
