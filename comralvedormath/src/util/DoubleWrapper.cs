/*
 * Mutable holder for a double that converts implicitly to double.
 */
namespace com.ralvedor.math.util {

	public class DoubleWrapper {
		private double dblValue;

		public DoubleWrapper(double theValue) {
			DoubleValue = theValue;
		}
		public double DoubleValue {
			get {
				return dblValue;
			}
			set {
				this.dblValue = value;
			}
		}
		/// <summary>
		/// A null wrapper throws NullReferenceException here.
		/// </summary>
		public static implicit operator double(DoubleWrapper val) {
			return val.dblValue;
		}
	}
}
