/*
 * Exception for minimization failures, with an optional message.
 */
namespace com.ralvedor.math.minimize {
	public class MinimizerException : System.Exception {
		public MinimizerException() : base() {}
		public MinimizerException(string s) : base(s) {}
	}
}
