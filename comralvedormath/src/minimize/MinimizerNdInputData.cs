namespace com.ralvedor.math.minimize
{
	using MinimizableNd = com.ralvedor.math.function.MinimizableNd;

	/// <summary>
	/// This interface defines the inputs required prior to using a <code>MinimizableNd</code> function,
	/// such as the function to minimize and the initial point.  It defines accessors for both properties.
	///
	///Consitent with <code>JavaBeans</code> accessor naming, all setters return the result value of this() after 
	///the set operation, changed to the appropriate sub-type (e.g. Minimizer1d, etc.)  This enables 
	///chained get/set accesses.
	/// 
	/// </summary>
	/// <seealso cref= MinimizableNd </seealso>
	public interface MinimizerNdInputData
	{
		MinimizableNd getFunctionToMinimize();
		

		/// <summary>
		/// The initial point here is separate from MinimizableNd.getInitialPoint, so a caller may
		/// override the function's own start.
		/// </summary>
		double[] getInitialPoint();
		

		/// <summary>
		/// Each limit is applied only when its matching isUse flag is true. The Nd interface has no
		/// x-tolerance, only an iteration limit and an f-tolerance.
		/// </summary>
		long getMaxIterations();
			

		double getRequiredFTol();


		bool isUseFTol();

		bool isUseMaxIterations();

		/// <summary>
		/// Setters return this instance, typed as MinimizerNdInputData, so calls can be chained.
		/// </summary>
		MinimizerNdInputData setFunctionToMinimize(MinimizableNd newFunctionToMinimize);

		MinimizerNdInputData setInitialPoint(double[] newInitialPoint);

		MinimizerNdInputData setMaxIterations(long newMaxIterations);

		MinimizerNdInputData setRequiredFTol(double newRequiredFTol);

		MinimizerNdInputData setUseFTol(bool useFTol);

		MinimizerNdInputData setUseMaxIterations(bool useMaxIterations);
	}
}
