/*
 * A Hashtable that holds estimator results keyed by parameter name, such as "a".
 */
using System.Collections;

namespace com.ralvedor.math.datamodel
{
	public class EstimatorParameterSet : Hashtable, IEstimatorParameterSet
	{
		public EstimatorParameterSet() : base() {
		}
	}
}
