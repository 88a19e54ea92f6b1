/*
 * Holds the outputs of a linear regression as plain fields behind virtual getter and setter pairs,
 * with no checks and no derived values.
 */
namespace com.ralvedor.math.datamodel.linear {
    public class RegressionParameters {
        public RegressionParameters() {
        }

        /// <summary>
        /// LinearModel.regress sets slope, intercept and chi-squared but not rSquared, so rSquared
        /// stays at its default of 0 unless a caller sets it.
        /// </summary>
        private double slope, intercept, chiSquared, rSquared;

        /// <summary>
        /// regress sets both standard errors; it leaves rSlopeIntercept at 0.
        /// </summary>
        private double sigmaIntercept, sigmaSlope, rSlopeIntercept;

        /// <summary>
        /// No shown code computes this probability, so it reads 0 until setChiSquaredProb is
        /// called.
        /// </summary>
        private double chiSquaredProb = 0;

        public virtual double getChiSquared() => chiSquared;

        public virtual double getChiSquaredProb() => chiSquaredProb;

        public virtual double getIntercept() => intercept;

        public virtual double getRSlopeIntercept() => rSlopeIntercept;

        public virtual double getRSquared() => rSquared;

        public virtual double getSigmaIntercept() => sigmaIntercept;

        public virtual double getSigmaSlope() => sigmaSlope;

        public virtual double getSlope() => slope;

        public virtual void setChiSquared(double newChiSquared) => chiSquared = newChiSquared;

        public virtual void setChiSquaredProb(double newChiSquaredProb) => chiSquaredProb = newChiSquaredProb;

        public virtual void setIntercept(double newIntercept) => intercept = newIntercept;

        public virtual void setRSlopeIntercept(double newRSlopeIntercept) => rSlopeIntercept = newRSlopeIntercept;

        public virtual void setRSquared(double newRSquared) => rSquared = newRSquared;

        public virtual void setSigmaIntercept(double newSigmaIntercept) => sigmaIntercept = newSigmaIntercept;

        public virtual void setSigmaSlope(double newSigmaSlope) => sigmaSlope = newSigmaSlope;

        public virtual void setSlope(double newSlope) => slope = newSlope;
    }
}
