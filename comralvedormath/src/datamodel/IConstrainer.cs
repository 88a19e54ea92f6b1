namespace com.ralvedor.math.datamodel
{
	/// <summary>
	/// Declares something that can enforce an ordering on a parameter array.  For example, if
	/// you have a multinomial model function with three parameters A, B, and C, it could be 
	/// important to guarantee that A {@literal >} B {@literal >} C or any other ordering when using
	/// an on-line model approach such as the <code>SCTLikelihoodSet</code>.
	/// Any class that implements IConstainer could do the job.
	/// </summary>
	/// <seealso cref= ScalarModel1d </seealso>
	public interface IConstrainer
	{
		/// <summary>
		/// Return constrained version of given parameter vector(no sort at the moment)
		/// </summary>
		double[] Constrain(double[] parameters);
	}

}
