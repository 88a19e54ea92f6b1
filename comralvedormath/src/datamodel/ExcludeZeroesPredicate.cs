/*
 * Accepts a model point only when its x value is not exactly zero.
 */
namespace com.ralvedor.math.datamodel
{
	public class ExcludeZeroesPredicate:IScalarModelPoint1dPredicate
	{
		
		public bool Test(ScalarModelpoint1d x)
		{
			return (x.getX() != 0.0);
		}
	}
}
