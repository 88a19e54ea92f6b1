/*
 * Adds no members to EstimatorBase; the logistic estimators derive from it.
 */
namespace com.ralvedor.math.datamodel.logistic {
    public abstract class LogisticEstimatorBase : EstimatorBase {
        protected LogisticEstimatorBase() {
        }
    }
}
