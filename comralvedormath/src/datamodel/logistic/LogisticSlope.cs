namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// This class represents the slope of a logistic 1-d model.  The
	/// enumeration consists of 'UP', 'DOWN', and 'UNKNOWN'.  
	/// </summary>
	public enum LogisticSlope : int
	{
		/// <summary>
		/// Members take the implicit values 0, 1 and 2 in this order. Reordering them changes any
		/// stored integer values.
		/// </summary>
		Up,
		Down,
		Unknown
	}
}
