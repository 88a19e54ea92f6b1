/*
 * Plain ParameterDesc holding a name and an allowed Interval, both replaceable after construction;
 * the parameterless constructor leaves them null. ToString renders them as "(name, range, )".
 */
using System;
using Interval = com.ralvedor.math.util.Interval;


namespace com.ralvedor.math.function
{
	public class DefaultParameterDesc:ParameterDesc
	{
		private System.String name = null;
		private Interval range = null;
		
		public DefaultParameterDesc()
		{
		}
		
		public DefaultParameterDesc(System.String name, Interval range)
		{
			setName(name);
			setRange(range);
		}
		
		public virtual System.String getName()
		{
			return name;
		}
		
		public virtual Interval getRange()
		{
			return range;
		}
		
		public virtual void  setName(System.String newName)
		{
			name = newName;
		}
		
		public virtual void  setRange(Interval newRange)
		{
			range = newRange;
		}
		
		public override System.String ToString()
		{
			// A null name or range prints as empty text, since string concatenation treats null as
			// empty.
			System.String result =
                "(" + 
				getName() + ", " +
				getRange() + ", " +
				")";
			
			return result;
		}
	}
}
