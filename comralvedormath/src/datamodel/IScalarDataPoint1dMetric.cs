namespace com.ralvedor.math.datamodel
{
	/// <summary>
	/// This interface describes a distance metric for pairs of ScalarDatapoint1d. Any class that implements
	/// IScalarDataPoint1dMetric could do the job.
	/// </summary>
	public interface IScalarDataPoint1dMetric
	{
		/// <summary>
		/// This takes the base datapoint type, so it can be used with modelpoints as well as plain
		/// datapoints.
		/// </summary>
		double Distance(ScalarDatapoint1d x1, ScalarDatapoint1d x2);
	}

}
