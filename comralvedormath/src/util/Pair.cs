/*
 * Plain pair of doubles a and b with no ordering rule, used as the base of Interval. Every read
 * and write, including in the constructors, getLength and midpoint, goes through the virtual
 * accessors, so a subclass's overrides apply there too.
 */
namespace com.ralvedor.math.util {

	public class Pair {
		public virtual double getA() {
			return a;
		}
		public virtual double getB() {
			return b;
		}
		public virtual void setA(double newA) {
			a = newA;
		}
		public virtual void setB(double newB) {
			b = newB;
		}
		public virtual double getLength() {
			// Never negative whatever the order: (5, 2) gives 3.
			return System.Math.Abs(getA() - getB());
		}
		private double a = 0, b = 0;

		public Pair() {}
		public Pair(double a, double b) {
			setA(a);
			setB(b);
		}
		public Pair(Pair pair) {
			setA(pair.getA());
			setB(pair.getB());
		}
		public virtual double midpoint() {
			return (getA() + getB()) / 2d;
		}
		public virtual void set(double a, double b) {
			setA(a);
			setB(b);
		}
	}
}
