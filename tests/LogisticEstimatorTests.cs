/*
 * Checks the logistic solvers, estimators and minimizables on noise-free curves sampled at fixed
 * concentrations. Each estimator is given a model and a list of input parameter sets, and returns
 * a list of sets keyed by parameter name. Together the tests cover exact-point solvers, 4PL-based
 * and polishing 5PL fits, a logit-log estimator that skips inputs it cannot fit, parameter mapping
 * in minimizables, slope detection, and CRM asymptote estimates.
 */
using System;
using System.Collections;
using com.ralvedor.math.datamodel;
using com.ralvedor.math.datamodel.logistic;
using com.ralvedor.math.function;
using com.ralvedor.math.minimize;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The logistic solvers and starting-point estimators of com.ralvedor.math.datamodel.logistic.
	/// </summary>
	public class LogisticEstimatorTests
	{
		/// <summary>
		/// Nine concentrations spread over four decades, at roughly half-decade steps.
		/// </summary>
		static readonly double[] Concentrations = { 0.1, 0.3, 1, 3, 10, 30, 100, 300, 1000 };

		/// <summary>
		/// Reference 5PL curve; g = 1 gives the 4PL curve, whose value at x = c is the midpoint (a
		/// + d) / 2.
		/// </summary>
		static double FivePL(double x, double a, double b, double c, double d, double g)
		{
			return d + (a - d) / Math.Pow(1 + Math.Pow(x / c, b), g);
		}

		/// <summary>
		/// Responses lie exactly on the curve. Every point gets the same first constructor
		/// argument, 1, and replicate groups are computed from the points.
		/// </summary>
		static T Model<T>(double[] xs, Func<double, double> curve) where T : SquaredErrorModel1d, new()
		{
			ScalarModelpoint1d[] points = new ScalarModelpoint1d[xs.Length];
			for (int i = 0; i < xs.Length; i++)
				points[i] = new DefaultScalarModelpoint1d(1, xs[i], curve(xs[i]));
			T model = new T();
			model.setData(new DefaultScalarDataset1d(points, ScalarDataset1dOps.ComputeReplicates(points)));
			return model;
		}

		static FourPLModel FourPL(double a, double b, double c, double d)
		{
			FourPLModel model = Model<FourPLModel>(Concentrations, x => FivePL(x, a, b, c, d, 1));
			model.Constraints = new ABCDConstraints();
			return model;
		}

		static FivePLModel FivePLOf(double a, double b, double c, double d, double g)
		{
			FivePLModel model = Model<FivePLModel>(Concentrations, x => FivePL(x, a, b, c, d, g));
			model.Constraints = new ABCDGConstraints();
			return model;
		}

		/// <summary>
		/// Model and Inputs are set before Estimate, which uses both.
		/// </summary>
		static IList Estimate(EstimatorBase estimator, SquaredErrorModel1d model, IList inputs)
		{
			estimator.Model = model;
			estimator.Inputs = inputs;
			return estimator.Estimate();
		}

		/// <summary>
		/// Wraps the slope as the only input set, under the key "slope", which the CRM estimators
		/// read.
		/// </summary>
		static IList Slope(LogisticSlope slope)
		{
			EstimatorParameterSet set = new EstimatorParameterSet();
			set["slope"] = slope;
			return new ArrayList { set };
		}

		static DefaultScalarModelpoint1d Point(double x, double a, double b, double c, double d, double g)
		{
			return new DefaultScalarModelpoint1d(1, x, FivePL(x, a, b, c, d, g));
		}

		[Fact]
		public void SolversGiveACurveThroughTheirPoints()
		{
			double[] xs = { 1, 5, 20, 100, 3 };
			// Four points taken from a=100, b=1, c=10, d=2, starting from the asymptote guess
			// AD(90, 5). The fit must match each point within 1%. The fifth x, 3, is used only by
			// the 5PL solver.
			ABCD abcd = new FourPLSolver().GetABCDGivenFourPoints(new AD(90, 5), Point(xs[0], 100, 1, 10, 2, 1), Point(xs[1], 100, 1, 10, 2, 1), Point(xs[2], 100, 1, 10, 2, 1), Point(xs[3], 100, 1, 10, 2, 1));
			for (int i = 0; i < 4; i++)
				Assert.InRange(FivePL(xs[i], abcd.a, abcd.b, abcd.c, abcd.d, 1) / FivePL(xs[i], 100, 1, 10, 2, 1), 0.99, 1.01);

			DefaultScalarModelpoint1d[] p = Array.ConvertAll(xs, x => Point(x, 100, 1.2, 10, 2, 0.7));
			ABCDG abcdg = new FivePLSolver().GetABCDGGivenFivePoints(new AD(90, 5), p[0], p[1], p[2], p[3], p[4]);
			Assert.True(abcdg.NoNans());
			foreach (DefaultScalarModelpoint1d point in p)
				Assert.InRange(FivePL(point.getX(), abcdg.a, abcdg.b, abcdg.c, abcdg.d, abcdg.g) / point.getY(), 0.99, 1.01);
		}

		[Fact]
		public void FivePLByFourPLEstimatorFitsASymmetricCurve()
		{
			// The data has g = 1, so a 4PL fit can describe it exactly: g comes back 1 and the SSE
			// is near zero. No inputs are passed.
			IList results = Estimate(new FivePLByFourPLEstimator(), FivePLOf(100, 1.2, 10, 2, 1), null);
			IEstimatorParameterSet set = (IEstimatorParameterSet)Assert.Single(results);
			Assert.Equal(100, (double)set["a"], 0);
			Assert.Equal(10, (double)set["c"], 1);
			Assert.Equal(1.0, (double)set["g"]);
			Assert.True((double)set["sse"] < 1e-3);
		}

		[Fact]
		public void PolishingWithAFixedGLowersTheSse()
		{
			FivePLModel model = FivePLOf(100, 1.2, 10, 2, 0.7);
			EstimatorParameterSet start = new EstimatorParameterSet();
			start["a"] = 95.0;
			start["b"] = 1.0;
			start["c"] = 12.0;
			start["d"] = 4.0;
			start["g"] = 0.7;
			// The starting SSE is measured at the same point the estimator starts from, with
			// parameters in the order a, b, c, d, g.
			double startSse = model.getMinimizable().f(new double[] { 95, 1, 12, 4, 0.7 });
			IEstimatorParameterSet set = (IEstimatorParameterSet)Assert.Single(Estimate(new ABCDGPolishingAlgorithm2Estimator(), model, new ArrayList { start }));
			Assert.Equal(0.7, (double)set["g"]);
			Assert.True((double)set["sse"] < startSse / 100);
			// The reported SSE must equal the minimizable's value at the returned parameters with
			// g = 0.7.
			Assert.Equal((double)set["sse"], model.getMinimizable().f(new double[] { (double)set["a"], (double)set["b"], (double)set["c"], (double)set["d"], 0.7 }), 9);
		}

		[Fact]
		public void LogitLogPassesOverOnlyTheInputItCannotFit()
		{
			// The first input's asymptotes, a=50 and d=40, cannot be fitted to data that runs from
			// about 100 to 2, so it is skipped. The second input yields the one result.
			ArrayList inputs = new ArrayList {
				new EstimatorParameterSet { { "a", 50.0 }, { "d", 40.0 }, { "g", 0.7 } },
				new EstimatorParameterSet { { "a", 100.0 }, { "d", 2.0 }, { "g", 0.7 } } };
			IEstimatorParameterSet set = (IEstimatorParameterSet)Assert.Single(Estimate(new ABCDGByLogitLogEstimator(), FivePLOf(100, 1.2, 10, 2, 0.7), inputs));
			Assert.Equal(100.0, set["a"]);
			Assert.Equal(10, (double)set["c"], 6);
		}

		/// <summary>
		/// Gives access to a sum-of-squares minimizable whose point is written into chosen model
		/// parameters.
		/// </summary>
		class MappedFourPL : FourPLModel
		{
			public MinimizableNd Mapped(int[] map)
			{
				SumOfSquaredErrorsMinimizable minimizable = new SumOfSquaredErrorsMinimizable(this);
				minimizable.setParameterMap(map);
				return minimizable;
			}
		}

		[Fact]
		public void MinimizablesPutTheirPointIntoTheRightParameters()
		{
			MappedFourPL model = Model<MappedFourPL>(Concentrations, x => FivePL(x, 100, 1.2, 10, 2, 1));
			double[] parameters = model.getModelFunction().getParameters();
			parameters[1] = 1.2;
			parameters[2] = 10;
			// Map {3, 0} writes the point's first value into parameter 3 (d) and its second into
			// parameter 0 (a). So f(2, 100) gives the true curve and an error of 0, and the
			// model's parameter array changes in place.
			Assert.Equal(0, model.Mapped(new[] { 3, 0 }).f(new double[] { 2, 100 }), 9);
			Assert.Equal(new double[] { 100, 1.2, 10, 2 }, parameters);

			PowellHeuristicMinimizer minimizer = new PowellHeuristicMinimizer();
			// The wrapper turns a 5PL minimizable into a four-dimensional one, and for this g = 1
			// data the minimizer must find c ≈ 10.
			minimizer.setFunctionToMinimize(new Minimizable5PLToMinimizable4PL(FivePLOf(100, 1.2, 10, 2, 1).getMinimizable()));
			minimizer.setRequiredFTol(1e-10);
			minimizer.minimize();
			Assert.Equal(4, minimizer.getFinalPoint().Length);
			Assert.Equal(10, minimizer.getFinalPoint()[2], 1);
		}

		[Fact]
		public void SlopeCountsEveryPointOfBothHalves()
		{
			// Builds a four-point model whose response at x = 1..4 is ys[x - 1], and reads back
			// the estimated slope.
			Func<double[], LogisticSlope> slope = ys =>
				(LogisticSlope)((IEstimatorParameterSet)Estimate(new LogisticSlopeEstimator(), Model<FourPLModel>(new double[] { 1, 2, 3, 4 }, x => ys[(int)x - 1]), null)[0])["slope"];
			Assert.Equal(LogisticSlope.Down, slope(new double[] { 4, 3, 2, 1 }));
			Assert.Equal(LogisticSlope.Up, slope(new double[] { 1, 2, 3, 4 }));
			// A curve that rises and then falls has no single direction, so the slope is Unknown.
			Assert.Equal(LogisticSlope.Unknown, slope(new double[] { 1, 4, 4, 1 }));
		}

		[Fact]
		public void CrmFindsTheFarAsymptoteOfARisingCurve()
		{
			// With b = -1, (x/c)^b goes to 0 at high x, so a = 100 is the asymptote at the
			// high-concentration end of this rising curve.
			IEstimatorParameterSet ad = (IEstimatorParameterSet)Assert.Single(Estimate(new ADByCrmEstimator(), FourPL(100, -1, 10, 2), Slope(LogisticSlope.Up)));
			Assert.True(ad.Contains("a"));
			Assert.Equal(100, (double)ad["a"], 0);

			IEstimatorParameterSet adg = (IEstimatorParameterSet)Assert.Single(Estimate(new ADGByCRMEstimator(), FivePLOf(100, -1, 10, 2, 0.6), Slope(LogisticSlope.Up)));
			Assert.Equal(100, (double)adg["a"], 0);
			Assert.Equal(0.6, (double)adg["g"], 1);
		}
	}
}
