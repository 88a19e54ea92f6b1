/*
 * Closed interval kept in Pair's a as low end and b as high end. The two-number constructor and
 * set sort their arguments, and the Lo and Hi setters refuse a value that would cross the other
 * end. Clip, ClipLo, ClipHi and DistanceTo all measure against these ends.
 */
namespace com.ralvedor.math.util {

	public class Interval : Pair {
		public Interval() {}
		public Interval(double a, double b) {
			set(a, b);
		}
		public Interval(Interval interval) : base(interval) {}
		/// <summary>
		/// Inclusive at both ends; NaN is never between.
		/// </summary>
		public virtual bool between(double value) {
			return value >= getLo() && value <= getHi();
		}
		public virtual double getHi() {
			return getB();
		}
		public virtual double getLo() {
			return getA();
		}
		public double Hi {
			get {
				return getB();
			}
			set {
				if (value < getA()) {
					throw new System.ArgumentException("Can't set the hi value in an interval less than the current low value.");
				}
				setB(value);
			}
		}
		public double Lo {
			get {
				return getA();
			}
			set {
				if (value > getB()) {
					throw new System.ArgumentException("Can't set the lo value in an interval greater than the current high value.");
				}
				setA(value);
			}
		}
		public double ClipLo(double valueToClip) {
			if (valueToClip < Lo) {
				return Lo;
			} else {
				return valueToClip;
			}
		}
		public double ClipHi(double valueToClip) {
			if (valueToClip > Hi) {
				return Hi;
			} else {
				return valueToClip;
			}
		}
		public virtual double Clip(double valueToClip) {
			if (valueToClip < Lo) {
				return Lo;
			} else if (valueToClip > Hi) {
				return Hi;
			} else {
				return valueToClip;
			}
		}
		public override void set(double a, double b) {
			double[] vals = new double[] {
				a,
				b
			};
			// Sorting lets callers pass the ends in any order: set(5, 2) stores lo=2, hi=5.
			System.Array.Sort(vals);
			setA(vals[0]);
			setB(vals[1]);
		}
		public override string ToString() {
			return "[" + getLo() + ", " + getHi() + "]";
		}
		/// <summary>
		/// Zero inside, else the gap to the nearer end: for [2, 5], 7 gives 2 and 0 gives 2.
		/// </summary>
		public virtual double DistanceTo(double x) {
			if (between(x)) {
				return 0;
			} else {
				return (x > Hi ? x - Hi : Lo - x);
			}
		}
	}
}
