namespace com.ralvedor.math.datamodel
{
	/// <summary>
	/// A named set of parameter estimates, such as "a" and "d", produced by an estimator.
	/// </summary>
	public interface IEstimatorParameterSet
	{
		object this[object key] {get;set;}

		bool Contains(object key);
	}
}
