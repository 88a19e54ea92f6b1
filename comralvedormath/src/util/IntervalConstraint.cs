/*
 * Interval whose ends can each be switched on or off as a constraint, both on by default. Clip and
 * DistanceTo ignore an inactive end, so with both ends inactive, any value passes unclipped at
 * distance zero.
 */
namespace com.ralvedor.math.util {

	public class IntervalConstraint : Interval {
		public bool HiActive {
			get {
				return hiactive;
			}
			set {
				hiactive = value;
			}
		}
		public bool LoActive {
			get {
				return loactive;
			}
			set {
				loactive = value;
			}
		}


		private bool hiactive = true;
		private bool loactive = true;

		public IntervalConstraint() {
			LoActive = true;
			HiActive = true;
		}
		public IntervalConstraint(bool aActive, bool bActive, double a, double b) : base(a, b) {
			set(aActive, bActive, a, b);
		}
		public IntervalConstraint(IntervalConstraint intervalConstraint) : base(intervalConstraint) {
			LoActive = intervalConstraint.LoActive;
			HiActive = intervalConstraint.HiActive;
		}
		public override string ToString() {
			string loActiveStr = LoActive ? "Active" : "Inactive";
			string hiActiveStr = HiActive ? "Active" : "Inactive";
			return "[" + loActiveStr + " : " + getLo() + ", " + hiActiveStr + " : " + getHi() + "]";
		}
		/// <summary>
		/// Sorts the bounds first, then gives each end the flag of the bound that landed there:
		/// set(true, false, 5, 2) gives lo=2 inactive and hi=5 active.
		/// </summary>
		public void set(bool bound1Active, bool bound2Active, double bound1, double bound2) {
			set(bound1, bound2);
			if (Lo == bound1) {
				LoActive = bound1Active;
				HiActive = bound2Active;
			} else {
				LoActive = bound2Active;
				HiActive = bound1Active;
			}
		}
		/// <summary>
		/// For [2, 5] with only the low end active, 1 becomes 2 but 9 stays 9.
		/// </summary>
		public override double Clip(double valueToClip) {
			double retVal = valueToClip;
			retVal = (LoActive ? ClipLo(retVal) : retVal);
			retVal = (HiActive ? ClipHi(retVal) : retVal);
			return retVal;
		}
		public override double DistanceTo(double x) {
			double retVal = 0d;
			if (LoActive && x < Lo) {
				retVal = Lo - x;
			}
			if (HiActive && x > Hi) {
				retVal = x - Hi;
			}
			return retVal;
		}
	}
}
