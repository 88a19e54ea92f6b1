/*
 * Raised when an iterative evaluation, as in IncompleteGamma, exceeds its iteration limit.
 */
using System;

namespace com.ralvedor.math.exceptions
{
	

	public class TooManyIterationsException:MathException
	{
		public TooManyIterationsException()
		{
		}
		
		public TooManyIterationsException(System.String s):base(s)
		{
		}
	}
}
