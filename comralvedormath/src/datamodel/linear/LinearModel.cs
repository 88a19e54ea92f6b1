/*
 * Fits a straight line to a one-dimensional dataset by weighted least squares and reports the
 * slope, the intercept, their standard errors and chi-squared. The dataset sits in a field set by
 * the constructor or by setDataset. regress reads it through getDataset, so a subclass that
 * overrides that getter changes what gets fitted.
 */
namespace com.ralvedor.math.datamodel.linear {
    using System;

    public class LinearModel {
        internal ScalarDataset1d dataset = null;

        internal RegressionParameters regressionResults = null;

        public LinearModel() {
        }

        public LinearModel(ScalarDataset1d dataset) => setDataset(dataset);

        public virtual ScalarDataset1d getDataset() => dataset;

        public virtual RegressionParameters getRegressionResults() => regressionResults;

        /// <summary>
        /// Returns a new result without storing it in regressionResults, and returns null when
        /// there is no dataset or no data array. Example with unit weights and the points (1,1) and
        /// (2,3): the total weight is 2 and the weighted mean x is 1.5. The centred sums 0.5 and 1
        /// then give a slope of 2 and an intercept of (4 − 3·2)/2 = −1, with chi-squared 0.
        /// </summary>
        public virtual RegressionParameters regress() {
            ScalarDataset1d dataset = getDataset();
            if (dataset == null) return null;
            if (dataset.getData() == null) return null;
            ScalarModelpoint1d[] data = dataset.getData();
            double sigY = 0, sigX = 0, sigxy = 0;
            double linearWeight = 0;
            for (int i = 0; i < data.Length; i++) {
                linearWeight += data[i].getWeight();
                sigX += data[i].getX() * data[i].getWeight();
                sigY += data[i].getY() * data[i].getWeight();
            }

            // Zero total weight, as with an empty array, makes this 0/0, and every result becomes
            // NaN without an exception.
            double msigX = sigX / linearWeight;
            double sigXX = 0;
            RegressionParameters results = new RegressionParameters();
            for (int i = 0; i < data.Length; i++) {
                double tmpX = data[i].getX() - msigX;
                sigXX += data[i].getWeight() * tmpX * tmpX;
                sigxy += data[i].getWeight() * tmpX * data[i].getY();
            }

            // slope
            sigxy /= sigXX;
            results.setSlope(sigxy);

            // intercept
            results.setIntercept((sigY - sigX * sigxy) / linearWeight);

            // sigma 
            results.setSigmaIntercept(Math.Sqrt((1.0 + sigX * sigX / (linearWeight * sigXX)) / linearWeight));

            results.setSigmaSlope(Math.Sqrt(1.0 / sigXX));

            // chi-squared
            double chiSquared = 0;
            for (int i = 0; i < data.Length; i++) {
                double tmp = data[i].getWeight() * (data[i].getY() - results.getIntercept() - results.getSlope() * data[i].getX());
                chiSquared += tmp * tmp / data[i].getWeight();
            }

            results.setChiSquared(chiSquared);

            return results;
        }

        public virtual void setDataset(ScalarDataset1d newDataset) => dataset = newDataset;

        public virtual void setRegressionResults(RegressionParameters newRegressionResults) => regressionResults = newRegressionResults;
    }
}
