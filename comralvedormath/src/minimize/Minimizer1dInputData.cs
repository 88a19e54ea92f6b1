namespace com.ralvedor.math.minimize
{
	using Minimizable1d = com.ralvedor.math.function.Minimizable1d;


	/// <summary>
	/// This interface defines the inputs required prior to using a <code>Minimizable1d</code> function,
	/// such as the function to minimize and the bracket to reduce.  It defines accessors for both properties.
	/// 
	/// Consitent with <code>JavaBeans</code> accessor naming, all setters return the result value of this() after 
	/// the set operation, changed to the appropriate sub-type (e.g. Minimizer1d, etc.)  This enables 
	/// chained get/set accesses.
	/// </summary>
	/// <seealso cref= Minimizable1d </seealso>
	public interface Minimizer1dInputData
	{
		Minimizable1d getFunctionToMinimize();


		/// <summary>
		/// This limit is honoured only when isUseMaxIterations is true. The same holds for each
		/// tolerance and its isUse flag.
		/// </summary>
		long getMaxIterations();


		double getRequiredFTol();


		double getRequiredTol();

		bool isUseFTol();

		bool isUseMaxIterations();

		bool isUseTol();

		/// <summary>
		/// Setters return this instance, typed as the input interface, so calls can be chained.
		/// </summary>
		Minimizer1dInputData setFunctionToMinimize(Minimizable1d newFunctionToMinimize);

		Minimizer1dInputData setMaxIterations(long newMaxIterations);

		Minimizer1dInputData setRequiredFTol(double newRequiredFTol);

		Minimizer1dInputData setRequiredTol(double newRequiredTol);

		Minimizer1dInputData setUseFTol(bool useFTol);

		Minimizer1dInputData setUseMaxIterations(bool useMaxIterations);

		Minimizer1dInputData setUseTol(bool useTol);
	}
}
