namespace com.ralvedor.math.minimize
{
	/// <summary>
	/// Marks the data of an N-dimensional minimizer; its inputs and outputs are in
	/// MinimizerNdInputData and MinimizerNdOutputData.
	/// </summary>
	public interface MinimizerNdData
	{
	}
}
