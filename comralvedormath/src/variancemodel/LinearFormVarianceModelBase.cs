namespace com.ralvedor.math.variancemodel
{
	using com.ralvedor.math.geometry2d;

	/// <summary>
	/// This should be extended by any variance model which looks like this:
	/// variance(x) = a+bx.
	/// </summary>
	public abstract class LinearFormVarianceModelBase : VarianceModel
	{
		/// <summary>
		/// Both coefficients default to zero, so a model built with the parameterless constructor
		/// gives variance 0 until a and b are set.
		/// </summary>
		private double m_a = 0.0;
		private double m_b = 0.0;

		/// <summary>
		/// Create a new LinearFormVarianceModelBase with a=0.0 and b=0.0. 
		/// </summary>
		public LinearFormVarianceModelBase()
		{
		}

		/// <summary>
		/// Create a new LinearFormVarianceModelBase with the given a and b
		/// </summary>
		public LinearFormVarianceModelBase(double a, double b)
		{
			// The public properties are set instead of the fields, so any setter logic added later
			// also runs during construction.
			this.a = a;
			this.b = b;
		}

		/// <summary>
		/// This returns the a parameter.
		/// </summary>
		/// <returns> double </returns>
		public double a
		{
			get
			{
				return m_a;
			}
			set
			{
				this.m_a = value;
			}
		}

		/// <summary>
		/// This returns the b parameter.
		/// </summary>
		/// <returns> double </returns>
		public double b
		{
			get
			{
				return m_b;
			}
			set
			{
				this.m_b = value;
			}
		}

		/// <summary>
		/// This returns variance=f(dataPoint).
		/// </summary>
		/// <param name="dataPoint"> a data point.
		/// </param>
		/// <returns> the value of the variance function for this data point, usually a+bx.
		/// </returns>
		public abstract double getVariance(Point dataPoint);
	}

}
