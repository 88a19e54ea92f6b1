using System.Collections;

namespace com.ralvedor.math.datamodel
{

	/// <summary>
	/// This interface declares an object that has an X coordinate and a Y coordinate,
	/// and allows access to them. Any class that implements ScalarDatapoint1d could do
	/// the job.
	/// </summary>
	///  <seealso cref= ScalarModelpoint1d </seealso>
	public interface ScalarDatapoint1d : System.ICloneable
	{

		/// <summary>
		/// X and Y are exposed as separate accessors. set(x, y) updates both in one call.
		/// </summary>
		double getX();

		/// <summary>
		/// The comparers order datapoints by X and by Y respectively, for use with non-generic
		/// sorting.
		/// </summary>
		IComparer getXComparator();

		double getY();

		IComparer getYComparator();

		void set(double x,double y);

		void setX(double newX);

		void setY(double newY);
	}

}
