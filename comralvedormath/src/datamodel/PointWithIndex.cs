/*
 * Builds a data point from another through the base constructor and adds a settable integer index;
 * sort uses it to remember each point's original position.
 */
namespace com.ralvedor.math.datamodel
{
	internal class PointWithIndex:DefaultScalarDatapoint1d
	{
		private int index = 0;
		
		public PointWithIndex(ScalarDatapoint1d point, int index):base(point)
		{
			setIndex(index);
		}
				
		public virtual int getIndex()
		{
			return index;
		}

		public virtual void  setIndex(int index)
		{
			this.index = index;
		}
	}
}
