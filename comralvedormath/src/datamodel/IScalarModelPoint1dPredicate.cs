namespace com.ralvedor.math.datamodel
{
	/// <summary>
	/// This interface describes a predicate that can return true or false based on an ScalarModelpoint1d.
	///  Any class that implements IScalarModelPoint1dPredicate could do the job.
	/// </summary>
	public interface IScalarModelPoint1dPredicate
	{
		/// <summary>
		/// Predicates take the weighted modelpoint type rather than the plain datapoint.
		/// </summary>
		bool Test(ScalarModelpoint1d x);
	}

}
