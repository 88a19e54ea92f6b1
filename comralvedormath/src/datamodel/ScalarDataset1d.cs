namespace com.ralvedor.math.datamodel
{
	using StreamReader = System.IO.StreamReader;

	/// <summary>
	/// This interface describes a dataset of scalar 1d datapoints. Any class that implements
	/// ScalarDataset1d could do the job.
	/// </summary>
	public interface ScalarDataset1d
	{
		/// <summary>
		/// Clone here is declared directly rather than through ICloneable.
		/// </summary>
		object Clone();

		/// <summary>
		/// Returns a one line representation of the data, suitable for writing to the disk.
		/// This value must be able to be parsed by readData(StreamReader)
		/// </summary>
		string dataToString();

		/// <summary>
		/// Returns a copy of the dataset. Datapoint object members may NOT be shared between the copy and the
		/// original dataset.  In other words, you should be able to change the data in the
		/// copy without changing the data in the original.
		/// </summary>
		ScalarModelpoint1d[] getData();

		/// <summary>
		/// getDataByReplicate() returns a 2-d array of data, where
		/// each distinct value is in a different row, and the members of each
		/// row are values at that point.  The replicates map to the different columns.  
		/// Technically, this should be implemented as an array of ArrayLists.  Ideally,
		/// we want to return exactly the original memory that we stored the data in so that we can
		/// make changes to it (which should affect the model data directly). 
		/// </summary>
		ScalarModelpoint1d[][] getDataByReplicate();

		/// <summary>
		/// Returns the total number of datapoints in this dataset.
		/// </summary>
		int getDataCount();

		/// <summary>
		/// Returns the dataset of replicate indexes.  This is a replicate number for each datapoint.  
		/// </summary>
		int[][] getReplicates();

		/// <summary>
		/// Get the number of subdivisions in the dataset.  A discrete dataset will return the number
		/// of unique X values.  A continuous signal will return the number of X values.  Otherwise,
		/// it's undefined.
		/// </summary>
		int getSampleCount();

		/// <summary>
		/// The reader must contain text in the form written by dataToString, one line per dataset.
		/// </summary>
		void readData(StreamReader reader);

		void setData(ScalarModelpoint1d[] data);


		/// <summary>
		/// Each row pairs with the same row returned by getDataByReplicate.
		/// </summary>
		void setReplicates(int[][] data);
	}

}
