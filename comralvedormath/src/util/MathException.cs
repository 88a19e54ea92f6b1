using System;

namespace com.ralvedor.math.util
{
	/// <summary>
	/// A kind of exception produced by the Math library.
	/// </summary>
	public class MathException : System.Exception
	{
		/// <summary>
		/// Constructs a MathException.
		/// </summary>
		public MathException() : base() {
		}
		
		/// <summary>
		/// Constructs a MathException with a message.
		/// 
		/// <param name="s">Message to continue with when constructing the MathException</param>
		/// </summary>
		public MathException(System.String s) : base(s) {
		}
	}
}
