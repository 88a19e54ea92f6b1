/*
 * An exception type for bracketing failures, optionally carrying a message.
 */
using System;

namespace com.ralvedor.math.minimize
{
	
	public class BracketerException:System.Exception
	{
        public BracketerException()
        {
        }
		public BracketerException(System.String message):base(message)
		{
		}
	}
}
