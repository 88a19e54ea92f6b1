namespace com.ralvedor.math.function
{
	using Bracket = com.ralvedor.math.util.Bracket;

	/// <summary>
	/// This interface describes a function that can be minimized. Any class that implements
	/// Minimizable1d could do the job.
	/// </summary>
	public interface Minimizable1d : Scalar1d
	{
		/// <summary>
		/// This function returns a bracket.  Not all minimizable function wish to do bracketing, so this is potentially a null pointer.
		/// </summary>
		Bracket getBracket();
	}
}
