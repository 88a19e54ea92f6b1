/*
 * Loads an assay file checked against a schema, fits a 4PL or 5PL curve to it, and prints the
 * coefficients, fit statistics and each point's fitted response. It then turns each extra
 * command-line response into a concentration by inverting the fitted curve. Both fits end in one
 * 5PL coefficient set, so printing, evaluation and inversion read the same variable whichever
 * model ran.
 */
using System;
using System.Globalization;
using Logistic;

namespace Example
{
	/// <summary>
	/// The caller's part: loads an assay file, fits its curve and reads concentrations off it.
	/// Usage: ASSAY.xml SCHEMA.xsd [RESPONSE ...]
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			IAssayXmlLoader loader = new AssayXmlLoaderImpl();
			ILogistic logistic = new LogisticImpl();
			string modelType;
			ControlParams control;
			Logistic5PLParamConstraints constraints;
			VarianceModel vm;
			Datapoint[] points = loader.Load(args[0], args[1], out modelType, out control, out constraints, out vm);
			// Only the exact text "5pl" picks the 5PL path; "4pl" or any other model type takes
			// the 4PL branch.
			bool fivePL = modelType == "5pl";

			Logistic5PLCoeffs coeffs;
			OutputStatistics stats;
			int[] codes;
			MethodReturnCodes result;
			if (fivePL)
			{
				result = logistic.Fit5PL(control, constraints, vm, points, out coeffs, out stats, out codes);
			}
			else
			{
				// The 4PL constraints are copied field by field from the loaded 5PL ones, and g's
				// constraint is dropped.
				Logistic4PLParamConstraints constraints4;
				constraints4.a = constraints.a;
				constraints4.b = constraints.b;
				constraints4.c = constraints.c;
				constraints4.d = constraints.d;
				Logistic4PLCoeffs coeffs4;
				result = logistic.Fit4PL(control, constraints4, vm, points, out coeffs4, out stats, out codes);
				coeffs.a = coeffs4.a;
				coeffs.b = coeffs4.b;
				coeffs.c = coeffs4.c;
				coeffs.d = coeffs4.d;
				// With g = 1 the 5PL formula reduces to the 4PL one, so the shared coefficient set
				// describes the same curve.
				coeffs.g = 1;
			}
			Console.WriteLine("Fit {0}: {1}", modelType, result);
			// The g argument is always passed, but only the 5PL format string has a {4}
			// placeholder that prints it.
			Console.WriteLine("a={0} b={1} c={2} d={3}" + (fivePL ? " g={4}" : ""), coeffs.a, coeffs.b, coeffs.c, coeffs.d, coeffs.g);
			Console.WriteLine("df={0} SSE={1} residual variance={2} fit probability={3} iterations={4}",
				stats.fitStats.DegreesOfFreedom, stats.fitStats.SSE, stats.fitStats.ResVar, stats.fitStats.FitProb,
				stats.terminationStats.iterationStats.iterations);
			PrintCodes(logistic, codes);

			Console.WriteLine("concentration\tresponse\tfitted");
			foreach (Datapoint point in points)
			{
				// Codes from these evaluations replace the fit's codes and are not printed.
				double fitted;
				if (fivePL)
					logistic.Logistic5PL(point.concentration, coeffs.a, coeffs.b, coeffs.c, coeffs.d, coeffs.g, out fitted, out codes);
				else
					logistic.Logistic4PL(point.concentration, coeffs.a, coeffs.b, coeffs.c, coeffs.d, out fitted, out codes);
				Console.WriteLine("{0}\t{1}\t{2}", point.concentration, point.response, fitted);
			}

			// Arguments from the third onward are responses, parsed with invariant culture so '.'
			// is always the decimal mark.
			for (int i = 2; i < args.Length; i++)
			{
				double response = double.Parse(args[i], CultureInfo.InvariantCulture);
				double concentration;
				if (fivePL)
					result = logistic.InverseLogistic5PL(response, coeffs.a, coeffs.b, coeffs.c, coeffs.d, coeffs.g, out concentration, out codes);
				else
					result = logistic.InverseLogistic4PL(response, coeffs.a, coeffs.b, coeffs.c, coeffs.d, out concentration, out codes);
				// A null codes array marks success and prints the concentration; otherwise the
				// result value is printed and the codes are listed below.
				Console.WriteLine("response {0}: " + (codes == null ? "concentration {1}" : "{2}"), response, concentration, result);
				PrintCodes(logistic, codes);
			}
		}

		/// <summary>
		/// Does nothing when codes is null; otherwise prints each code with its description text.
		/// </summary>
		static void PrintCodes(ILogistic logistic, int[] codes)
		{
			if (codes != null)
				foreach (int code in codes)
					Console.WriteLine("  code {0}: {1}", code, logistic.GetResultCodeDescription(code));
		}
	}
}
