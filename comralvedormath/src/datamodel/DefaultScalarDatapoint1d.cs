/*
 * Holds a mutable x and y pair behind virtual getters and setters, so subclasses can extend it.
 * The value constructors, the copy constructor and set all route through setX and setY, so an
 * override of either setter changes all of them. Each call to getXComparator or getYComparator
 * returns a new comparer.
 */
using System;
using com.ralvedor.math.util;

namespace com.ralvedor.math.datamodel
{
	/// <summary>
	/// This class implements the ScalarDatapoint1d interface.  It is mutable.
	/// </summary>
	public class DefaultScalarDatapoint1d : ScalarDatapoint1d, ICloneable {
		/// <summary>
		/// The x value of this datapoint.
		/// </summary>
		private double x = 0;
		private double y = 0;

		public DefaultScalarDatapoint1d() : base() {
		}

		public DefaultScalarDatapoint1d(double x, double y) : base() {
			setX(x);
			setY(y);
		}
		
		public DefaultScalarDatapoint1d(ScalarDatapoint1d defaultScalarDatapoint1d) : base() {
			setX(defaultScalarDatapoint1d.getX());
			setY(defaultScalarDatapoint1d.getY());
		}
		
		/// <summary>
		/// MemberwiseClone copies every field of the runtime type, so a subclass instance such as a
		/// model point keeps its weight in the copy.
		/// </summary>
		public Object Clone() {
			return MemberwiseClone();
		}
		
		/// <summary>
		/// Rebuilds the point from getX and getY only. A subclass with extra fields has to override
		/// this, as DefaultScalarModelpoint1d does for the weight.
		/// </summary>
		public virtual Object clone() {
			return new DefaultScalarDatapoint1d(getX(), getY());
		}
		
		public virtual double getX() {
			return x;
		}
		
		public virtual System.Collections.IComparer getXComparator() {
			return new XComparator();
		}
		
		public virtual double getY() {
			return y;
		}
		
		public virtual System.Collections.IComparer getYComparator() {
			return new YComparator();
		}

		public virtual void set(double x, double y) {
			setX(x);
			setY(y);
		}

		public virtual void setX(double newX) {
			x = newX;
		}

		public virtual void setY(double newY) {
			y = newY;
		}
		
		public override System.String ToString() {
			return "(" + getX() + ", " + getY() + ")";
		}
	}
}
