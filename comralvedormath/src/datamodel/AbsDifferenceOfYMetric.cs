using System;

namespace com.ralvedor.math.datamodel
{
	/// <summary>
	/// This class implements the IScalarDataPoint1dMetric interface to
	/// produce the distance between two datapoints.
	/// </summary>
	public class AbsDifferenceOfYMetric : IScalarDataPoint1dMetric
	{
		public AbsDifferenceOfYMetric() {
		}

		/// <summary>
		/// Only y is compared, so points at different x but equal y are distance zero apart.
		/// </summary>
		public double Distance(ScalarDatapoint1d x1, ScalarDatapoint1d x2) {
			return Math.Abs(x1.getY() - x2.getY());
		}
	}
}
