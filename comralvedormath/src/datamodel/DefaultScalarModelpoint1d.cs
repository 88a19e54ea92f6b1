/*
 * Adds a weight, which defaults to 1.0, to a mutable point. The three-value constructor and set go
 * through the inherited x and y setters and then set the weight.
 */
using System;
using com.ralvedor.math.util;

namespace com.ralvedor.math.datamodel
{
	/// <summary>
	/// This class implements the ScalarModelpoint1d interface.  It is mutable.
	/// </summary>
	public class DefaultScalarModelpoint1d : DefaultScalarDatapoint1d, ScalarModelpoint1d {
		/// <summary>
		/// The weight of this model point.
		/// </summary>
		private double weight = 1.0;

		public DefaultScalarModelpoint1d() : base() {
		}

		public DefaultScalarModelpoint1d(double weight, double x, double y) : base(x, y) {
			setWeight(weight);
		}
		
		/// <summary>
		/// Overridden so that a copy made through clone keeps the weight.
		/// </summary>
		public override Object clone() {
			return new DefaultScalarModelpoint1d(getWeight(), getX(), getY());
		}
		
		public virtual double getWeight() {
			return weight;
		}

		/// <summary>
		/// Calls the inherited two-argument set first, then stores the weight.
		/// </summary>
		public virtual void set(double weight, double x, double y) {
			set(x, y);
			setWeight(weight);
		}

		public virtual void setWeight(double newWeight) {
			weight = newWeight;
		}

		public override System.String ToString() {
			System.String result = "(" + getWeight() + ", " + getX() + ", " + getY() + ")";
			return result;
		}
	}
}
