/*
 * Fits the power curve y = c + r·x^m to points at the low or high end of a dataset, so derived
 * estimators can read c as an end asymptote. Each search sorts the points by x and forms slope
 * points from pairs of neighbours. It tries combinations in a fixed order until calcCRM succeeds
 * and the fit passes checkCRMConstraints. Both searches need more than four points and return null
 * when no combination qualifies.
 */
namespace com.ralvedor.math.datamodel.logistic {
    using System;
    public abstract class CrmEstimatorBase : LogisticEstimatorBase {
        public CrmEstimatorBase() {
        }

        /// <summary>
        /// Treats each slope point's X as a position and its Y as the curve's slope there. The
        /// slope of c + r·x^m is r·m·x^(m−1), so the ratio of two slopes gives m. Points C and D
        /// then give r, and E gives c. Example: slopes of 2 at x = 1 and 4 at x = 2 give m = 2; C =
        /// (1,3) and D = (2,6) give r = 1; E = (1,3) gives c = 2.
        /// </summary>
        protected CRM calcCRM(ScalarDatapoint1d slopePointA, ScalarDatapoint1d slopePointB,
                                    ScalarDatapoint1d pointC, ScalarDatapoint1d pointD,
                                    ScalarDatapoint1d pointE) {
            // Every x must be strictly positive, because logs and powers of x are taken.
            if (slopePointA.getX() <= 0) throw new LogisticModelException("Point A must have non-negative X coordinate.");
            if (slopePointB.getX() <= 0) throw new LogisticModelException("Point B must have non-negative X coordinate.");
            if (pointC.getX() <= 0) throw new LogisticModelException("Point C must have non-negative X coordinate.");
            if (pointD.getX() <= 0) throw new LogisticModelException("Point D must have non-negative X coordinate.");
            if (pointE.getX() <= 0) throw new LogisticModelException("Point E must have non-negative X coordinate.");
            // Nonzero slopes of one sign keep the slope ratio positive for the logarithm, and
            // distinct x values keep its denominator nonzero.
            if (slopePointA.getY() == 0) throw new LogisticModelException("Slope of point A cannot be zero.");
            if (slopePointB.getY() == 0) throw new LogisticModelException("Slope of point B cannot be zero.");
            if (slopePointA.getY() * slopePointB.getY() < 0) throw new LogisticModelException("Slopes of points A and B cannot are not the same.");
            if (slopePointA.getX() == slopePointB.getX()) throw new LogisticModelException("X coordinates of points A and B cannot be the same.");
            double m = Math.Log(slopePointA.getY() / slopePointB.getY()) / Math.Log(slopePointA.getX() / slopePointB.getX()) + 1.0;
            if (pointC.getX() == pointD.getX()) throw new LogisticModelException("Points C and D have identical x coordinates.");
            if (Math.Pow(pointC.getX(), m) == Math.Pow(pointD.getX(), m)) throw new LogisticModelException("Points C and D responses are identical when raised to the power m.");
            double r = (pointC.getY() - pointD.getY()) / (Math.Pow(pointC.getX(), m) - Math.Pow(pointD.getX(), m));
            double c = pointE.getY() - r * Math.Pow(pointE.getX(), m);
            return new CRM(c, r, m);
        }

        /// <summary>
        /// Walks from the high-x end. Slope B comes from points eIdx and eIdx−1, slope A from
        /// points dIdx and dIdx−1, r from points C and E, and c from E. With six points the (e,d)
        /// pairs run (5,4), (5,3), (4,3), (5,2), (4,2), (3,2), (5,1) and on while d stays above 0.
        /// </summary>
        protected CRM findNearInfCRM(ScalarDataset1d dataset, LogisticSlope slope) {
            if (dataset.getDataCount() <= 4) throw new LogisticModelException("At least 4 datapoints are required to estimate A, B, and D");
            ScalarDataset1d orderedDataset = ScalarDataset1dOps.sort(dataset, dataset.getData()[0].getXComparator());
            ScalarModelpoint1d[] curOrder = orderedDataset.getData();
            int pointEIndex = curOrder.Length - 1;
            int pointDIndex = curOrder.Length - 2;
            ScalarDatapoint1d pointE, pointD, pointC;
            ScalarDatapoint1d pointB;
            ScalarDatapoint1d slopePointA = new DefaultScalarModelpoint1d();
            ScalarDatapoint1d slopePointB = new DefaultScalarModelpoint1d();
            CRM curResult = null;
            bool found = false;
            while (pointDIndex > 0) {
                pointE = curOrder[pointEIndex];
                pointD = curOrder[pointEIndex - 1];
                pointC = curOrder[pointDIndex];
                pointB = curOrder[pointDIndex - 1];
                slopePointB = ScalarDatapoint1dOps.slope(pointE, pointD);
                slopePointA = ScalarDatapoint1dOps.slope(pointC, pointB);
                // The indices advance before the fit is tried, so the continue after a failed fit
                // still moves on to the next pair.
                if (pointEIndex <= pointDIndex + 1) {
                    pointDIndex--;
                    pointEIndex = curOrder.Length - 1;
                } else pointEIndex--;
                try {
                    curResult = calcCRM(slopePointA, slopePointB, pointC, pointE, pointE);
                } catch (LogisticModelException) {
                    continue;
                }
                if (!checkCRMConstraints(dataset, curResult, slope, false)) {
                } else {
                    found = true;
                    break;
                }
            }
            curResult = (found ? curResult : null);
            return curResult;
        }

        /// <summary>
        /// Mirrors the walk from the low-x end. Slope A comes from points eIdx and eIdx+1 and slope
        /// B from points dIdx and dIdx+1; r comes from E and C, and c from E. With six points the
        /// (e,d) pairs run (0,1), (0,2), (1,2), (0,3), (1,3), (2,3), (0,4) and on while d &lt; 5.
        /// </summary>
        protected CRM findNearZeroCRM(ScalarDataset1d dataset, LogisticSlope slope) {
            if (dataset.getDataCount() <= 4) throw new LogisticModelException("At least 4 datapoints are required to estimate A, B, and D");
            ScalarDataset1d orderedDataset = ScalarDataset1dOps.sort(dataset, dataset.getData()[0].getXComparator());
            ScalarModelpoint1d[] curOrder = orderedDataset.getData();
            int pointEIndex = 0;
            int pointDIndex = 1;
            ScalarDatapoint1d pointE, pointD, pointC;
            ScalarDatapoint1d pointB;
            ScalarDatapoint1d slopePointA = new DefaultScalarModelpoint1d();
            ScalarDatapoint1d slopePointB = new DefaultScalarModelpoint1d();
            CRM curResult = null;
            bool found = false;
            while (pointDIndex < curOrder.Length - 1) {
                pointE = curOrder[pointEIndex];
                pointD = curOrder[pointEIndex + 1];
                pointC = curOrder[pointDIndex];
                pointB = curOrder[pointDIndex + 1];
                slopePointA = ScalarDatapoint1dOps.slope(pointE, pointD);
                slopePointB = ScalarDatapoint1dOps.slope(pointC, pointB);
                if (pointEIndex >= pointDIndex - 1) {
                    pointDIndex++;
                    pointEIndex = 0;
                } else pointEIndex++;
                try {
                    curResult = calcCRM(slopePointA, slopePointB, pointE, pointC, pointE);
                } catch (LogisticModelException) {
                    continue;
                }
                if (!checkCRMConstraints(dataset, curResult, slope, true)) {
                } else {
                    found = true;
                    break;
                }
            }
            curResult = (found ? curResult : null);
            return curResult;
        }

        /// <summary>
        /// Near zero, m must be positive so that x^m fades as x approaches 0 and c is the limit
        /// there; near infinity, m must be negative for the same reason. Near zero, c must lie at
        /// or beyond the data's maximum (for a) or minimum (for d). Near infinity, c must lie
        /// strictly beyond them.
        /// </summary>
        private bool checkCRMConstraints(ScalarDataset1d dataset, CRM crm, LogisticSlope slope, bool nearZero) {
            // The first else belongs to the slope test and the second to nearZero, so any slope
            // other than Down is handled as Up.
            if (nearZero) if (slope == LogisticSlope.Down) {
                    if (crm.m <= 0) return false;
                    double a = crm.c;
                    ScalarModelpoint1d max = ScalarDataset1dOps.max(dataset);
                    if (a < max.getY()) return false;
                } else {
                    if (crm.m <= 0) return false;
                    double d = crm.c;
                    ScalarModelpoint1d min = ScalarDataset1dOps.min(dataset);
                    if (d > min.getY()) return false;
                } else if (slope == LogisticSlope.Down) {
                    if (crm.m >= 0) return false;
                    double d = crm.c;
                    ScalarModelpoint1d min = ScalarDataset1dOps.min(dataset);
                    if (d >= min.getY()) return false;
                } else {
                    if (crm.m >= 0) return false;
                    double a = crm.c;
                    ScalarModelpoint1d max = ScalarDataset1dOps.max(dataset);
                    if (a <= max.getY()) return false;
                }

            return true;
        }

        /// <summary>
        /// Coefficients of y = c + r·x^m; c is the value read as an asymptote.
        /// </summary>
        protected class CRM {
            public double c = 0, r = 0, m = 0;

            public CRM(double c, double r, double m) {
                this.c = c;
                this.r = r;
                this.m = m;
            }

            public override string ToString() => "c(" + c + ")\n(" + r + ")\nm(" + m + ")";
        }
    }
}
