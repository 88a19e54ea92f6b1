namespace com.ralvedor.math.minimize
{

	/// <summary>
	/// This class defines the outputs resulting from executing a <code>MinimizerNd</code> instance.
	/// It defines accessors for all instance data that is only valid after the call to minimize()
	/// has completed.
	///  
	/// Consitent with <code>JavaBeans</code> accessor naming, all setters return the result value of this() after 
	/// the set operation, changed to the appropriate sub-type (e.g. MinimizerNd, etc.)  This enables 
	/// chained get/set accesses.
	/// </summary>
	public interface MinimizerNdOutputData
	{
		double getActualFTol();

		long getActualIterations();


		/// <summary>
		/// The final point and final value are valid only after minimize() has completed.
		/// </summary>
		double[] getFinalPoint();

		double getFinalFunction();

		long getFunctionEvaluations();

		/// <summary>
		/// Counters are advanced by the minimizer as it runs and read back afterwards.
		/// </summary>
		MinimizerNdOutputData incrementActualIterations();

		MinimizerNdOutputData incrementFunctionEvaluations();

		bool isStoppedOnFTol();

		bool isStoppedOnMaxIterations();

		MinimizerNdOutputData setActualFTol(double newActualFTol);

		MinimizerNdOutputData setActualIterations(long newActualIterations);

		MinimizerNdOutputData setFinalPoint(double[] newFinalPoint);

		MinimizerNdOutputData setFunctionEvaluations(long newFunctionEvaluations);
        
		MinimizerNdOutputData setStoppedOnFTol(bool b);

		MinimizerNdOutputData setStoppedOnMaxIterations(bool b);
	}
}
