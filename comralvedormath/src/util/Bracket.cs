namespace com.ralvedor.math.util {

	/// <summary>
	/// Point together with an interval that must contain it; both setters enforce this.
	/// </summary>
	public class Bracket {
		public class ValueNotInIntervalException : MathException {
			private readonly Bracket outerInstance;


			internal ValueNotInIntervalException(Bracket outerInstance) {
				this.outerInstance = outerInstance;
			}

			internal ValueNotInIntervalException(Bracket outerInstance, string message) : base(message) {
				this.outerInstance = outerInstance;
			}
		}
		virtual public Interval getBounds() {
			return bounds;
		}
		virtual public double getValue() {
			return value_Renamed;
		}

		private Interval bounds = null;
		private double value_Renamed = 0;

		public Bracket() {}
		public Bracket(Interval interval, double value_Renamed) {
			set(interval, value_Renamed);
		}
		/// <summary>
		/// The old bounds are dropped first, so the new value is checked only against the new
		/// bounds.
		/// </summary>
		virtual public void set(Interval interval, double value_Renamed) {
			bounds = null;
			setValue(value_Renamed);
			setBounds(interval);
		}
		virtual public void setBounds(Interval newBounds) {
			if (newBounds != null && !newBounds.between(getValue())) {
				throw new Bracket.ValueNotInIntervalException(this);
			}
			bounds = newBounds;
		}
		virtual public void setValue(double newValue) {
			if (getBounds() != null && !getBounds().between(newValue)) {
				throw new Bracket.ValueNotInIntervalException(this);
			}
			value_Renamed = newValue;
		}
		public override string ToString() {
			// Throws if bounds were never set.
			return "[" + getBounds().getLo() + ", " + getValue() + ", " + getBounds().getHi() + "]";
		}
	}
}
