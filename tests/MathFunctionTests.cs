/*
 * Checks the math library against closed-form values: log-gamma, the regularized incomplete gamma
 * and chi-square tail, a least-squares line fit on exact data, the round trip between coefficient
 * of variation and variance, and the formula each variance model applies at a point.
 */
using System;
using com.ralvedor.math.datamodel;
using com.ralvedor.math.datamodel.linear;
using com.ralvedor.math.functions;
using com.ralvedor.math.geometry2d;
using com.ralvedor.math.probability.distributions;
using com.ralvedor.math.util;
using com.ralvedor.math.variancemodel;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Special functions, probability, linear regression, statistics and variance models.
	/// </summary>
	public class MathFunctionTests
	{
		[Fact]
		public void GammaFunctionsAndChiSquareMatchKnownValues()
		{
			// Gamma(5) is 4! = 24 and Gamma(0.5) is the square root of pi, so both logs have exact
			// references.
			Assert.Equal(Math.Log(24), Gamma.lnGamma(5), 9);
			Assert.Equal(Math.Log(Math.Sqrt(Math.PI)), Gamma.lnGamma(0.5), 9);

			IncompleteGamma ig = new IncompleteGamma();
			// With a = 1 the lower and upper parts are 1 - e^-x and e^-x; with a = 3 the upper
			// part is e^-x(1 + x + x^2/2), which at x = 10 is 61e^-10.
			Assert.Equal(Math.Exp(-0.5), ig.q(1, 0.5), 9);
			Assert.Equal(1 - Math.Exp(-0.5), ig.p(1, 0.5), 9);
			Assert.Equal(1 - 61 * Math.Exp(-10), ig.p(3, 10), 9);
			Assert.Equal(61 * Math.Exp(-10), ig.q(3, 10), 9);
			Assert.Throws<ArgumentException>(() => ig.p(0, 1));
			Assert.Throws<ArgumentException>(() => ig.q(1, -1));

			ChiSquare chiSquare = new ChiSquare();
			// The statistic comes first and the degrees of freedom second: with 2 degrees the
			// upper tail is e^(-x/2), and 3.8415 is the 5% point for one degree.
			Assert.Equal(Math.Exp(-1), chiSquare.chiSquare(2, 2), 9);
			Assert.Equal(0.05, chiSquare.chiSquare(3.841458820694124, 1), 6);
		}

		[Fact]
		public void RegressionGivesBackAnExactLine()
		{
			ScalarModelpoint1d[] points = new ScalarModelpoint1d[5];
			for (int i = 0; i < points.Length; i++)
				points[i] = new DefaultScalarModelpoint1d(1 + i, i, 1 + 2 * i);
			RegressionParameters results = new LinearModel(new DefaultScalarDataset1d(points, ScalarDataset1dOps.ComputeReplicates(points))).regress();
			Assert.Equal(2, results.getSlope(), 9);
			Assert.Equal(1, results.getIntercept(), 9);
			Assert.Equal(0, results.getChiSquared(), 9);
		}

		[Fact]
		public void CvAndVarianceUndoEachOther()
		{
			// The coefficient of variation is the square root of the variance over the mean:
			// sqrt(4) / 10 = 0.2.
			Assert.Equal(0.2, Statistics.VarToCv(10, 4), 12);
			Assert.Equal(4, Statistics.CvToVar(10, 0.2), 12);
			Assert.Equal(0.3, Statistics.VarToCv(7, Statistics.CvToVar(7, 0.3)), 12);
			Assert.Equal(9, Statistics.CvToVar(7, Statistics.VarToCv(7, 9)), 12);
		}

		[Fact]
		public void EachVarianceModelGivesItsForm()
		{
			// Every model reads the second coordinate, 4; the CV models square their coefficient
			// times 4, so the linear one gives ((0.5 + 1) * 4)^2 = 36.
			Point point = new Point(5, 4);
			double a = 0.5, b = 0.25;
			Assert.Equal(a + b * 4, new LinearVarianceModel(a, b).getVariance(point), 12);
			Assert.Equal(a + b * Math.Log(4), new LogarithmicVarianceModel(a, b).getVariance(point), 12);
			Assert.Equal(a * Math.Exp(b * 4), new ExponentialVarianceModel(a, b).getVariance(point), 12);
			Assert.Equal(a * Math.Pow(4, b), new PowerLawVarianceModel(a, b).getVariance(point), 12);
			Assert.Equal(Math.Pow((a + b * 4) * 4, 2), new LinearCvModel(a, b).getVariance(point), 12);
			Assert.Equal(Math.Pow((a + b * Math.Log(4)) * 4, 2), new LogarithmicCvModel(a, b).getVariance(point), 12);
			Assert.Equal(Math.Pow(a * Math.Exp(b * 4) * 4, 2), new ExponentialCvModel(a, b).getVariance(point), 12);
			Assert.Equal(Math.Pow(a * Math.Pow(4, b) * 4, 2), new PowerLawCvModel(a, b).getVariance(point), 12);
		}
	}
}
