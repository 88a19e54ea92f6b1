namespace com.ralvedor.math.minimize
{
	/// <summary>
	/// Marks the data of a 1d minimizer; its inputs and outputs are in Minimizer1dInputData and
	/// Minimizer1dOutputData.
	/// </summary>
	public interface Minimizer1dData
	{
	}
}
