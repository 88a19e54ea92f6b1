namespace com.ralvedor.math.minimize
{
	using Bracket = com.ralvedor.math.util.Bracket;

	/// <summary>
	/// This class defines the outputs resulting from executing a <code>Minimizer1d</code> instance.
	/// It defines accessors for all instance data that is only valid after the call to minimize()
	/// has completed.
	///  
	/// Consitent with <code>JavaBeans</code> accessor naming, all setters return the result value of this() after 
	/// the set operation, changed to the appropriate sub-type (e.g. Minimizer1d, etc.)  This enables 
	/// chained get/set accesses.
	/// </summary>
	public interface Minimizer1dOutputData
	{
		/// <summary>
		/// All of the output values are meaningful only after minimize() has returned.
		/// </summary>
		double getActualFTol();

		long getActualIterations();

		double getActualTol();


		Bracket getFinalBracket();

		long getFunctionEvaluations();

		/// <summary>
		/// Minimizers call the increment methods during the search to count iterations and function
		/// evaluations.
		/// </summary>
		Minimizer1dOutputData incrementActualIterations();

		Minimizer1dOutputData incrementFunctionEvaluations();

		/// <summary>
		/// The isStoppedOn flags record which criterion ended the run. More than one may be set.
		/// </summary>
		bool isStoppedOnFTol();

		bool isStoppedOnMaxIterations();

		bool isStoppedOnTol();

		Minimizer1dOutputData setActualFTol(double newActualFTol);

		Minimizer1dOutputData setActualIterations(long newActualIterations);

		Minimizer1dOutputData setActualTol(double newActualTol);

		Minimizer1dOutputData setFinalBracket(Bracket newBracket);

		Minimizer1dOutputData setFunctionEvaluations(long newFunctionEvaluations);
        
		Minimizer1dOutputData setStoppedOnFTol(bool b);

		Minimizer1dOutputData setStoppedOnMaxIterations(bool b);

		Minimizer1dOutputData setStoppedOnTol(bool b);
	}
}
