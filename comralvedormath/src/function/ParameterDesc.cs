namespace com.ralvedor.math.function
{
	using Interval = com.ralvedor.math.util.Interval;

	/// <summary>
	/// This interface describes a name and range for a parameter whose value can be between rangeMin and
	/// rangeMax, inclusive.  If...
	/// 
	/// rangeMin = Double.NaN           <{@literal ==>} no minimum value
	/// rangeMax = Double.NaN   {@literal <==>} no maximum value
	/// 
	/// </summary>
	public interface ParameterDesc
	{
		/// <summary>
		/// The range is inclusive. A NaN at either end of the range means that side is unbounded.
		/// </summary>
		string getName();

		Interval getRange();
	}
}
