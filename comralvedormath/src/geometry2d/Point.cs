/*
 * Holds a mutable two-dimensional point whose x and y are plain stored doubles, with no checks or
 * derived values.
 */
namespace com.ralvedor.math.geometry2d
{
	/// <summary> Two dimensional (x, y) point abstraction</summary>
	
	public class Point
	{
	      
        /// <summary>
        /// Assigns through the properties, so the backing fields end up holding the given values
        /// instead of their initial zero.
        /// </summary>
        public Point(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        private double m_x = 0;

        public double x
        {
            get
            {
                return m_x;
            }
            set
            {
                m_x = value;
            }
        }

        private double m_y = 0;

        public double y
        {
            get
            {
                return m_y;
            }
            set
            {
                m_y = value;
            }
        }
	}
}
