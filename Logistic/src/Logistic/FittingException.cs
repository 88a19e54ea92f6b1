using System;
using System.Runtime.InteropServices;

namespace Logistic
{

/// Exception thrown when the fitting procedure produces a bad result.

[GuidAttribute("62D9949C-B27F-428d-9BAD-BF52A5CC0C13")]
public class FittingException : Exception
{
	/// Default constructor.
	public FittingException()
	{
	}
	
	/// Create an exception with the given message.
	public FittingException(string message) : base(message)
	{
	}
	
	/// Create an exception with a given message and inner exception.
	public FittingException(string message, Exception innerException)
		: base(message, innerException)
	{
	}
}

} // end namespace Logistic
