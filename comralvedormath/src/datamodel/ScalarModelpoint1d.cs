namespace com.ralvedor.math.datamodel
{

	/// <summary>
	/// This interface describes a 1d id and a 1d datapoint. Any class that implements
	/// ScalarModelpoint1d could do the job.
	/// </summary>
	/// <seealso cref= LogisticModelpoint1d </seealso>
	public interface ScalarModelpoint1d : ScalarDatapoint1d
	{
		double getWeight();

		void set(double weight,double x, double y);

		void setWeight(double newWeight);
	}

}
