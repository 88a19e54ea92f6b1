/*
 * Base exception for math failures, such as exceeded iteration limits.
 */
using System;

namespace com.ralvedor.math.exceptions
{
	public class MathException:System.Exception
	{
		public MathException()
		{
		}
		
		public MathException(System.String s):base(s)
		{
		}
	}
}
