namespace com.ralvedor.math.datamodel
{

	using ScalarParameterized1d = com.ralvedor.math.function.ScalarParameterized1d;


	/// <summary>
	/// This interface describes a model that originates from one dataset. 
	/// Any class that implements SingleDatasetScalarModel1d could do the job.
	/// Having the distinct interface allows models to used in interchangeably where
	/// they share the desired properties, instead of strongly typing for specific
	/// models, which is the weakness of the implementation.
	/// </summary>
	/// <seealso cref= LifeTest </seealso>
	/// <seealso cref= AppendedScalarDataset1d </seealso>
	public interface SingleDatasetScalarModel1d : ScalarModel1d, IConstrainer
	{

		ScalarDataset1d getData();

		ScalarParameterized1d getModelFunction();

		void readData(System.IO.StreamReader reader);

		void setData(ScalarDataset1d data);
	}

}
