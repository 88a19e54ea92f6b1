using System;
using com.ralvedor.math.util;

namespace com.ralvedor.math.datamodel.logistic
{
	/// <summary>
	/// A kind of exception produced by a logistic model.
	/// </summary>
	public class LogisticModelException : MathException
	{
		/// <summary>
		/// Constructs a LogisticModelException.
		/// </summary>
		public LogisticModelException() : base() {
		}

		/// <summary>
		/// Constructs a LogisticModelException with a message.
		/// 
		/// <param name="s">Message to continue with when constructing the LogisticModelException</param>
		/// </summary>
		public LogisticModelException(System.String s) : base(s) {
		}
	}
}
