/*
 * Pairs a value with bounds that must contain it, inclusively. setValue and setBounds each throw
 * ValueNotInIntervalException on a violation, leaving the field unchanged, and null bounds turn
 * the check off; a NaN value never fits non-null bounds.
 */
namespace com.ralvedor.math.util {

	public class Bracket {
		/// <summary>
		/// Keeps a reference to the Bracket that raised it; it is thrown from setValue and
		/// setBounds.
		/// </summary>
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
			return value;
		}

		private Interval bounds = null;
		private double value = 0;

		public Bracket() {}
		public Bracket(Interval interval, double value) {
			set(interval, value);
		}
		/// <summary>
		/// The old bounds are dropped first, so the new value is checked only against the new
		/// bounds.
		/// </summary>
		virtual public void set(Interval interval, double value) {
			bounds = null;
			setValue(value);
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
			value = newValue;
		}
		/// <summary>
		/// Needs bounds to be set; with null bounds the getLo call throws NullReferenceException.
		/// </summary>
		public override string ToString() {
			return "[" + getBounds().getLo() + ", " + getValue() + ", " + getBounds().getHi() + "]";
		}
	}
}
