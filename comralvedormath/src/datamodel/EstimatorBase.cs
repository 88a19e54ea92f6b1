namespace com.ralvedor.math.datamodel {
    using System.Collections;

    //------------------------------External Classes---------------------
    /// <summary>
    /// This is an abstract class that implements the IModelParametersEstimator interface,
    /// providing implementations for some of the methods that may be common to many classes
    /// that implement that interface.
    /// </summary>
    public abstract class EstimatorBase : IModelParametersEstimator {
        /// <summary>
        /// Model and Inputs must both be assigned before Estimate is called. Subclasses read them
        /// directly, and a missing value surfaces as an exception inside Estimate.
        /// </summary>
        private ScalarModel1d m_model = null;

        private IList m_inputs = null;

        protected EstimatorBase() {
        }

        /// <summary>
        /// Requires and Produces list the parameter-set keys that each input must carry and that
        /// each output will carry, so estimators can be chained.
        /// </summary>
        public abstract IList Requires { get; }

        public abstract IList Produces { get; }

        public abstract IList Estimate();

        public ScalarModel1d Model { get => m_model; set => m_model = value; }

        public IList Inputs { get => m_inputs; set => m_inputs = value; }
    }
}
