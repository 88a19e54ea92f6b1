/*
 * Checks LogisticImpl through ILogistic the way a caller uses it: curve evaluation and inversion,
 * fitting 4PL and 5PL curves, and the descriptions of result codes. Test data is two replicates
 * per concentration, placed 0.5% above and below a known curve. The tests check that failed rules
 * show up as codes together with the ErrorsOccurred or WarningsOccurred result, and as zeroed
 * outputs when errors occur. They also cover the degrees of freedom, the termination statistics,
 * and undoing the response offset.
 */
using System;
using Logistic;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The jobs of ILogistic, called through LogisticImpl the way a caller joins it.
	/// </summary>
	public class LogisticTests
	{
		static readonly double[] Concentrations = { 0.1, 0.3, 1, 3, 10, 30, 100, 300, 1000 };
		/// <summary>
		/// xUnit builds a new class instance for each test, so each test gets its own LogisticImpl.
		/// </summary>
		readonly ILogistic logistic = new LogisticImpl();

		static double FivePL(double x, double a, double b, double c, double d, double g)
		{
			return d + (a - d) / Math.Pow(1 + Math.Pow(x / c, b), g);
		}

		/// <summary>Two replicates a point, 0.5% above and below the curve.</summary>
		Datapoint[] CurveData(double a, double b, double c, double d, double g)
		{
			// Eighteen points: i / 2 gives each pair the same concentration, and even indices sit
			// 0.5% above the curve while odd ones sit 0.5% below.
			Datapoint[] points = logistic.GetDatapointArray(2 * Concentrations.Length);
			for (int i = 0; i < points.Length; i++)
			{
				points[i].concentration = Concentrations[i / 2];
				points[i].response = FivePL(points[i].concentration, a, b, c, d, g) * (i % 2 == 0 ? 1.005 : 0.995);
			}
			return points;
		}

		/// <summary>
		/// Both limits get values whether or not they are active, so switching a flag on later
		/// needs no other setup.
		/// </summary>
		static ControlParams Control(bool tolerance, bool maxIterations)
		{
			ControlParams control = new ControlParams();
			control.termination.tolerance.active = tolerance;
			control.termination.tolerance.tolerance = 1e-10;
			control.termination.maxIteration.active = maxIterations;
			control.termination.maxIteration.maxIterations = 500;
			return control;
		}

		/// <summary>
		/// Only a is set; every other variance setting keeps its default.
		/// </summary>
		static VarianceModel UnitVariance()
		{
			VarianceModel vm = new VarianceModel();
			vm.a = 1;
			return vm;
		}

		/// <summary>
		/// Fits with default 4PL constraints.
		/// </summary>
		MethodReturnCodes Fit4(Datapoint[] points, out Logistic4PLCoeffs coeffs, out OutputStatistics stats, out int[] codes, VarianceModel vm, ControlParams control)
		{
			return logistic.Fit4PL(control, new Logistic4PLParamConstraints(), vm, points, out coeffs, out stats, out codes);
		}

		/// <summary>
		/// Fits with both termination rules active and discards the statistics.
		/// </summary>
		MethodReturnCodes Fit5(Datapoint[] points, Logistic5PLParamConstraints constraints, out Logistic5PLCoeffs coeffs, out int[] codes, VarianceModel vm)
		{
			OutputStatistics stats;
			return logistic.Fit5PL(Control(true, true), constraints, vm, points, out coeffs, out stats, out codes);
		}

		[Fact]
		public void EvaluationAndInverseAgreeOnAKnownCurve()
		{
			double response, concentration;
			int[] codes;
			// At x = c the 4PL curve gives the midpoint (100 + 2) / 2 = 51, and a successful call
			// leaves the codes null.
			Assert.Equal(MethodReturnCodes.Success, logistic.Logistic4PL(10, 100, 1.5, 10, 2, out response, out codes));
			Assert.Null(codes);
			Assert.Equal(51, response, 9);
			logistic.Logistic4PL(3, 100, 1.5, 10, 2, out response, out codes);
			Assert.Equal(MethodReturnCodes.Success, logistic.InverseLogistic4PL(response, 100, 1.5, 10, 2, out concentration, out codes));
			Assert.Equal(3, concentration, 9);

			Assert.Equal(MethodReturnCodes.Success, logistic.Logistic5PL(3, 100, 1.5, 10, 2, 0.7, out response, out codes));
			Assert.Equal(FivePL(3, 100, 1.5, 10, 2, 0.7), response, 9);
			Assert.Equal(MethodReturnCodes.Success, logistic.InverseLogistic5PL(response, 100, 1.5, 10, 2, 0.7, out concentration, out codes));
			Assert.Null(codes);
			Assert.Equal(3, concentration, 9);

			// A rising curve, a below d, inverts too.
			logistic.Logistic4PL(3, 2, 1.5, 10, 100, out response, out codes);
			Assert.Equal(MethodReturnCodes.Success, logistic.InverseLogistic4PL(response, 2, 1.5, 10, 100, out concentration, out codes));
			Assert.Equal(3, concentration, 9);
			logistic.Logistic5PL(3, 2, 1.5, 10, 100, 0.7, out response, out codes);
			Assert.Equal(MethodReturnCodes.Success, logistic.InverseLogistic5PL(response, 2, 1.5, 10, 100, 0.7, out concentration, out codes));
			Assert.Equal(3, concentration, 9);
		}

		[Fact]
		public void Fit4PLGivesBackTheCurve()
		{
			Logistic4PLCoeffs coeffs;
			OutputStatistics stats;
			int[] codes;
			Assert.Equal(MethodReturnCodes.Success, Fit4(CurveData(100, 1.2, 10, 2, 1), out coeffs, out stats, out codes, UnitVariance(), Control(true, true)));
			Assert.Null(codes);
			foreach (double x in Concentrations)
				Assert.Equal(FivePL(x, 100, 1.2, 10, 2, 1), FivePL(x, coeffs.a, coeffs.b, coeffs.c, coeffs.d, 1), 0.5);
			// 18 points less the 4 parameters gives 14 degrees of freedom, and the residual
			// variance is SSE / 14.
			Assert.Equal(14, stats.fitStats.DegreesOfFreedom);
			Assert.Equal(stats.fitStats.SSE / 14, stats.fitStats.ResVar, 12);
			// Residuals of 0.5% are small next to a unit variance, so the fit probability is close
			// to 1.
			Assert.InRange(stats.fitStats.FitProb, 0.99, 1);
			Assert.True(stats.terminationStats.toleranceStats.terminatedOnTolerance);
			// The fit stops on tolerance before reaching the 500-iteration limit.
			Assert.InRange(stats.terminationStats.iterationStats.iterations, 1, 499);
		}

		[Fact]
		public void Fit5PLGivesBackTheCurve()
		{
			Logistic5PLParamConstraints constraints = new Logistic5PLParamConstraints();
			constraints.g.lo.value = 0.1;
			constraints.g.hi.value = 10;
			Logistic5PLCoeffs coeffs;
			int[] codes;
			Assert.Equal(MethodReturnCodes.Success, Fit5(CurveData(100, 1.2, 10, 2, 0.6), constraints, out coeffs, out codes, UnitVariance()));
			Assert.Null(codes);
			foreach (double x in Concentrations)
				Assert.Equal(FivePL(x, 100, 1.2, 10, 2, 0.6), FivePL(x, coeffs.a, coeffs.b, coeffs.c, coeffs.d, coeffs.g), 0.5);
		}

		[Fact]
		public void EveryCodeHasItsTextAndOtherValuesAreUnknown()
		{
			// Every value of ErrorWarningCodes has its own text. 0 and -20 are not among the
			// values checked by name here, and they give "Unknown code".
			foreach (int code in Enum.GetValues(typeof(ErrorWarningCodes)))
				Assert.NotEqual("Unknown code", logistic.GetResultCodeDescription(code));
			Assert.Equal("Responses are nonmonotonic.", logistic.GetResultCodeDescription(1));
			Assert.Equal("Too few datapoints to fit.", logistic.GetResultCodeDescription(-19));
			Assert.Equal("Unknown code", logistic.GetResultCodeDescription(0));
			Assert.Equal("Unknown code", logistic.GetResultCodeDescription(-20));
		}

		[Fact]
		public void EvaluationChecksCollectEveryFailedRule()
		{
			double value;
			int[] codes;
			// x = -1 and c = 0 each break a rule, so both codes, -3 and -1, are returned and the
			// value is 0.
			Assert.Equal(MethodReturnCodes.ErrorsOccurred, logistic.Logistic4PL(-1, 100, 1, 0, 2, out value, out codes));
			Assert.Equal(new[] { -3, -1 }, codes);
			Assert.Equal(0, value);
			// x = 0 is allowed; with b = 1 the term (x/c)^b is 0, so the result is a = 100.
			Assert.Equal(MethodReturnCodes.Success, logistic.Logistic5PL(0, 100, 1, 10, 2, 1, out value, out codes));
			Assert.Equal(100, value, 9);
			Assert.Equal(MethodReturnCodes.ErrorsOccurred, logistic.Logistic5PL(-1, 100, 1, 10, 2, 0, out value, out codes));
			Assert.Equal(new[] { -3, -2 }, codes);

			// Response 101 lies outside the range from 2 to 100 (code -4), and c = 0 adds code -1.
			Assert.Equal(MethodReturnCodes.ErrorsOccurred, logistic.InverseLogistic4PL(101, 100, 1, 0, 2, out value, out codes));
			Assert.Equal(new[] { -4, -1 }, codes);
			// On a rising curve from 2 to 100, a response of 1 is below a, so only -4 is returned.
			Assert.Equal(MethodReturnCodes.ErrorsOccurred, logistic.InverseLogistic4PL(1, 2, 1, 10, 100, out value, out codes));
			Assert.Equal(new[] { -4 }, codes);
			// A response equal to an asymptote is accepted.
			Assert.Equal(MethodReturnCodes.Success, logistic.InverseLogistic4PL(100, 100, 1, 10, 2, out value, out codes));
			// g = -1 adds code -2 to the range error -4, and the value is 0.
			Assert.Equal(MethodReturnCodes.ErrorsOccurred, logistic.InverseLogistic5PL(1, 100, 1, 10, 2, -1, out value, out codes));
			Assert.Equal(new[] { -4, -2 }, codes);
			Assert.Equal(0, value);
		}

		[Fact]
		public void FitRejectsBadSettingsAndData()
		{
			Logistic4PLCoeffs coeffs;
			OutputStatistics stats;
			int[] codes;
			Datapoint[] points = CurveData(100, 1.2, 10, 2, 1);

			// With neither termination rule active the fit is refused with code -5 and zeroed
			// coefficients.
			Assert.Equal(MethodReturnCodes.ErrorsOccurred, Fit4(points, out coeffs, out stats, out codes, UnitVariance(), Control(false, false)));
			Assert.Equal(new[] { -5 }, codes);
			Assert.Equal(0, coeffs.a);

			// Four points for four parameters are too few, so code -19 is returned.
			Assert.Equal(MethodReturnCodes.ErrorsOccurred, Fit4(new[] { points[0], points[2], points[4], points[6] }, out coeffs, out stats, out codes, UnitVariance(), Control(true, false)));
			Assert.Equal(new[] { -19 }, codes);

			// Two negative concentrations give a single code, -18.
			points[3].concentration = -1;
			points[5].concentration = -2;
			Assert.Equal(MethodReturnCodes.ErrorsOccurred, Fit4(points, out coeffs, out stats, out codes, UnitVariance(), Control(true, false)));
			Assert.Equal(new[] { -18 }, codes);

			VarianceModel vm = UnitVariance();
			// Enum values outside the defined ones each add a code: -15 for units, -16 for the
			// concentration transform and -17 for the variance transform.
			vm.varAxisUnits = (VarianceAxisUnits)2;
			vm.concAxisTransform = (AxisTransforms)2;
			vm.varAxisTransform = (AxisTransforms)(-1);
			Assert.Equal(MethodReturnCodes.ErrorsOccurred, Fit4(points, out coeffs, out stats, out codes, vm, Control(true, false)));
			Assert.Equal(new[] { -15, -16, -17 }, codes);
		}

		[Fact]
		public void FitRejectsAnUpperBelowItsLowerOnlyWhenBothAreActive()
		{
			// b's upper end is below its lower one, but b's lower end is inactive, so only g, with
			// both ends active, raises -10.
			Logistic5PLParamConstraints constraints = new Logistic5PLParamConstraints();
			constraints.b.lo.value = 2;
			constraints.b.hi.value = 1;
			constraints.b.hi.active = true;
			constraints.g.lo.value = 3;
			constraints.g.hi.value = 1;
			constraints.g.lo.active = true;
			constraints.g.hi.active = true;
			Logistic5PLCoeffs coeffs;
			int[] codes;
			Assert.Equal(MethodReturnCodes.ErrorsOccurred, Fit5(CurveData(100, 1.2, 10, 2, 1), constraints, out coeffs, out codes, UnitVariance()));
			Assert.Equal(new[] { -10 }, codes);
		}

		[Fact]
		public void LogVarianceAxisNeedsAPositiveA()
		{
			Logistic4PLCoeffs coeffs;
			OutputStatistics stats;
			int[] codes;
			// The table is indexed by the underlying enum values, units then concentration
			// transform. vm.a keeps its default, which fails the positive-a rule, so each
			// combination expects one code.
			int[][] expected = { new[] { -12, -11 }, new[] { -14, -13 } };
			foreach (VarianceAxisUnits units in new[] { VarianceAxisUnits.variance, VarianceAxisUnits.cv })
				foreach (AxisTransforms conc in new[] { AxisTransforms.linear, AxisTransforms.logarithmic })
				{
					VarianceModel vm = new VarianceModel();
					vm.varAxisUnits = units;
					vm.concAxisTransform = conc;
					vm.varAxisTransform = AxisTransforms.logarithmic;
					Assert.Equal(MethodReturnCodes.ErrorsOccurred, Fit4(CurveData(100, 1.2, 10, 2, 1), out coeffs, out stats, out codes, vm, Control(true, false)));
					Assert.Equal(new[] { expected[(int)units][(int)conc] }, codes);
				}
		}

		[Fact]
		public void NonmonotonicResponsesWarnAndStillFit()
		{
			Datapoint[] points = CurveData(100, 1.2, 10, 2, 1);
			// Indices 8 and 9 share concentration 10. Setting both responses to 1 makes the
			// replicate means nonmonotonic: warning code 1, yet the fit still runs.
			points[8].response = points[9].response = 1;
			Logistic4PLCoeffs coeffs;
			OutputStatistics stats;
			int[] codes;
			Assert.Equal(MethodReturnCodes.WarningsOccurred, Fit4(points, out coeffs, out stats, out codes, UnitVariance(), Control(true, true)));
			Assert.Equal(new[] { 1 }, codes);
			Assert.NotEqual(0, coeffs.a);
			Assert.True(stats.fitStats.SSE > 0);

			Logistic5PLParamConstraints constraints = new Logistic5PLParamConstraints();
			Logistic5PLCoeffs coeffs5;
			Assert.Equal(MethodReturnCodes.WarningsOccurred, Fit5(points, constraints, out coeffs5, out codes, UnitVariance()));
			Assert.Equal(new[] { 1 }, codes);
			Assert.NotEqual(0, coeffs5.g);

			// Errors and the warning come back together: the c interval setting, the inactive
			// termination rules and the nonmonotonic data each add a code.
			Logistic4PLParamConstraints fourPL = new Logistic4PLParamConstraints();
			fourPL.c.lo.value = 20;
			fourPL.c.lo.active = true;
			fourPL.c.hi.active = true;
			Assert.Equal(MethodReturnCodes.ErrorsOccurred, logistic.Fit4PL(Control(false, false), fourPL, UnitVariance(), points, out coeffs, out stats, out codes));
			Assert.Equal(new[] { -8, -5, 1 }, codes);
		}

		[Fact]
		public void ResponseOffsetIsUndoneInTheCoefficients()
		{
			Datapoint[] points = CurveData(100, 1.2, 10, 2, 1);
			Logistic4PLCoeffs plain, shifted;
			OutputStatistics stats;
			int[] codes;
			Fit4(points, out plain, out stats, out codes, UnitVariance(), Control(true, true));
			VarianceModel vm = UnitVariance();
			// Coefficients are returned in the original response units, so a fit with an offset of
			// 50 matches the plain fit to one decimal place.
			vm.responseOffset = 50;
			Assert.Equal(MethodReturnCodes.Success, Fit4(points, out shifted, out stats, out codes, vm, Control(true, true)));
			Assert.Equal(plain.a, shifted.a, 1);
			Assert.Equal(plain.d, shifted.d, 1);
			Assert.Equal(plain.c, shifted.c, 1);
		}

		[Fact]
		public void FitStopsOnMaxIterations()
		{
			ControlParams control = Control(false, true);
			// With tolerance off and a limit of 2, the fit stops after exactly 2 iterations and
			// still reports Success.
			control.termination.maxIteration.maxIterations = 2;
			Logistic4PLCoeffs coeffs;
			OutputStatistics stats;
			int[] codes;
			Assert.Equal(MethodReturnCodes.Success, Fit4(CurveData(100, 1.2, 10, 2, 1), out coeffs, out stats, out codes, UnitVariance(), control));
			Assert.True(stats.terminationStats.iterationStats.terminatedOnMaxIterations);
			Assert.False(stats.terminationStats.toleranceStats.terminatedOnTolerance);
			Assert.Equal(2, stats.terminationStats.iterationStats.iterations);
		}
	}
}
