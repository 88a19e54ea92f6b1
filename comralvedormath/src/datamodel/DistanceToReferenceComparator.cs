/*
 * Orders points by their distance from a reference point, measured with a pluggable metric. Both
 * Metric and ReferencePoint must be set before Compare is called, and either can be changed
 * between sorts.
 */
using System;
using System.Collections;
using com.ralvedor.math.util;

namespace com.ralvedor.math.datamodel
{
	/// <summary>
	/// This comparator compares the distance of points to a reference point,
	/// using the given metric.
	/// </summary>
	public class DistanceToReferenceComparator : IComparer
	{
		private ScalarDatapoint1d referencePoint = null;
		private IScalarDataPoint1dMetric metric = null;
		
		public DistanceToReferenceComparator() : base() {
		}

		public DistanceToReferenceComparator(IScalarDataPoint1dMetric metric, ScalarDatapoint1d referencePoint) : base() {
			Metric = metric;
			ReferencePoint = referencePoint;
		}
		
		public IScalarDataPoint1dMetric Metric {
			get { return metric; }
			set { metric = value; }
		}
		
		public ScalarDatapoint1d ReferencePoint {
			get { return referencePoint; }
			set { referencePoint = value; } 
		}
		
		/// <summary>
		/// With AbsDifferenceOfYMetric and a reference point at y=5, a point at y=3 (distance 2)
		/// sorts before one at y=9 (distance 4), so the result is -1. A NaN distance fails both
		/// tests and returns 0.
		/// </summary>
		public virtual int Compare(System.Object o1, System.Object o2) {
			if (!(o1 is ScalarDatapoint1d) || !(o2 is ScalarDatapoint1d))
				throw new System.InvalidCastException();
			ScalarDatapoint1d p1 = (ScalarDatapoint1d) o1;
			ScalarDatapoint1d p2 = (ScalarDatapoint1d) o2;
			double A = Metric.Distance(ReferencePoint, p1);
			double B = Metric.Distance(ReferencePoint, p2);
			if (A < B) {
				return -1;
			} else if (A > B) {
				return 1;
			} else {
				return 0;
			}
		}
	}
}
