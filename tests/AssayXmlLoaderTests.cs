/*
 * Checks how assay XML files become datapoints, parameter constraints, a variance model and
 * control settings. Most tests start from one 5PL sample file and make variants of it with
 * regular-expression edits written to temporary files. The tests cover an empty element, responses
 * split by mixed whitespace, a comma-decimal current culture, a 4PL file without a g constraint,
 * and every mapping of the variance model. The last test uses XmlLoader directly to show that
 * schema errors reach only subscribed handlers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Schema;
using AssayXmlLoader;
using Logistic;
using Xunit;

namespace Tests
{
	/// <summary>
	/// IAssayXmlLoader on small assay files validated against Logistic/assay.xsd.
	/// </summary>
	public class AssayXmlLoaderTests
	{
		/// <summary>
		/// Sample files and the schema are read from a "data" folder beside the test binaries.
		/// </summary>
		static readonly string Data = Path.Combine(AppContext.BaseDirectory, "data");
		static readonly string Schema = Path.Combine(Data, "assay.xsd");
		static readonly string FivePLFile = Path.Combine(Data, "assay5pl.xml");

		/// <summary>The 5pl file with each (pattern, replacement) applied, written to a temporary file.</summary>
		static string Variant(params string[] replacements)
		{
			// Replacements come in pairs: a regex pattern, then its replacement. Patterns are
			// regular expressions, so ".*" stops at a line break.
			string text = File.ReadAllText(FivePLFile);
			for (int i = 0; i < replacements.Length; i += 2)
				text = Regex.Replace(text, replacements[i], replacements[i + 1]);
			// GetTempFileName creates an empty file with a unique name, and the edited text then
			// overwrites it.
			string path = Path.GetTempFileName();
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>
		/// A new loader is made for each call, and every file is checked against the same shared
		/// schema.
		/// </summary>
		static Datapoint[] Load(string file, out string modelType, out ControlParams control, out Logistic5PLParamConstraints constraints, out VarianceModel vm)
		{
			IAssayXmlLoader loader = new AssayXmlLoaderImpl();
			return loader.Load(file, Schema, out modelType, out control, out constraints, out vm);
		}

		/// <summary>
		/// Checks both ends of an interval, each with its active flag and its value. The values are
		/// compared exactly.
		/// </summary>
		static void AssertInterval(ConstraintInterval interval, bool loActive, double lo, bool hiActive, double hi)
		{
			Assert.Equal(loActive, interval.lo.active);
			Assert.Equal(lo, interval.lo.value);
			Assert.Equal(hiActive, interval.hi.active);
			Assert.Equal(hi, interval.hi.value);
		}

		[Fact]
		public void LoadsA5PLAssay()
		{
			string modelType;
			ControlParams control;
			Logistic5PLParamConstraints c;
			VarianceModel vm;
			Datapoint[] points = Load(FivePLFile, out modelType, out control, out c, out vm);

			Assert.Equal("5pl", modelType);
			// An inactive end still keeps the value read from the file; for example, a's upper end
			// reads 500 but is not active.
			AssertInterval(c.a, true, 50, false, 500);
			AssertInterval(c.b, false, -5, true, 5);
			AssertInterval(c.c, true, 0.01, true, 1000);
			AssertInterval(c.d, false, -10, false, 20);
			AssertInterval(c.g, true, 0.2, true, 5);
			Assert.Equal(VarianceAxisUnits.cv, vm.varAxisUnits);
			Assert.Equal(AxisTransforms.logarithmic, vm.concAxisTransform);
			Assert.Equal(AxisTransforms.linear, vm.varAxisTransform);
			Assert.Equal(0.05, vm.a);
			Assert.Equal(0.001, vm.b);
			Assert.True(control.termination.tolerance.active);
			Assert.False(control.termination.maxIteration.active);

			// One datapoint is produced per response, in file order, so two replicates repeat each
			// concentration: 1, 1, 10, 10, 100, 100.
			Assert.Equal(new double[] { 1, 1, 10, 10, 100, 100 }, Array.ConvertAll(points, p => p.concentration));
			Assert.Equal(new double[] { 90, 92, 51, 53, 12, 10 }, Array.ConvertAll(points, p => p.response));
		}

		[Fact]
		public void AnEmptyElementAndSpreadResponsesLoadAsTheyRead()
		{
			string modelType;
			ControlParams control;
			Logistic5PLParamConstraints c;
			VarianceModel vm;
			// The first edit empties assayName. The second puts a newline, extra spaces and a tab
			// around the responses 51 and 53, and the loader must still split them into the same
			// six values.
			Datapoint[] points = Load(Variant("<assayName>[^<]*</assayName>", "<assayName/>", "51 53", "\n 51   53\t"), out modelType, out control, out c, out vm);
			Assert.Equal("5pl", modelType);
			AssertInterval(c.g, true, 0.2, true, 5);
			Assert.Equal(new double[] { 90, 92, 51, 53, 12, 10 }, Array.ConvertAll(points, p => p.response));
		}

		[Fact]
		public void NumbersReadTheSameUnderACommaDecimalCulture()
		{
			// Cloning InvariantCulture gives a writable culture. With ',' as the decimal mark and
			// '.' as the group mark, a culture-dependent parse would misread "0.01".
			CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
			comma.NumberFormat.NumberDecimalSeparator = ",";
			comma.NumberFormat.NumberGroupSeparator = ".";
			CultureInfo before = CultureInfo.CurrentCulture;
			// The change is undone in the finally block, so a failing assertion cannot leave the
			// thread's culture changed for later tests.
			CultureInfo.CurrentCulture = comma;
			try
			{
				string modelType;
				ControlParams control;
				Logistic5PLParamConstraints c;
				VarianceModel vm;
				Datapoint[] points = Load(FivePLFile, out modelType, out control, out c, out vm);
				AssertInterval(c.c, true, 0.01, true, 1000);
				Assert.Equal(0.05, vm.a);
				Assert.Equal(new double[] { 1, 1, 10, 10, 100, 100 }, Array.ConvertAll(points, p => p.concentration));
			}
			finally
			{
				CultureInfo.CurrentCulture = before;
			}
		}

		[Fact]
		public void A4PLAssayHasAnInactiveGOfOne()
		{
			string modelType;
			ControlParams control;
			Logistic5PLParamConstraints c;
			VarianceModel vm;
			// The model type is switched to 4pl and the gConstraint element is removed. The loader
			// then reports g as inactive at both ends, with the value 1.
			Load(Variant(">5pl<", ">4pl<", "<gConstraint>.*</gConstraint>", ""), out modelType, out control, out c, out vm);
			Assert.Equal("4pl", modelType);
			AssertInterval(c.a, true, 50, false, 500);
			AssertInterval(c.g, false, 1.0, false, 1.0);
		}

		[Fact]
		public void EachVarianceModelMapsToItsUnitsAndTransforms()
		{
			// Runs 2 × 2 × 2 = 8 combinations, each checked in a fresh file with the other
			// settings unchanged.
			foreach (string units in new[] { "variance", "cv" })
				foreach (string conc in new[] { "linear", "logarithmic" })
					foreach (string var in new[] { "linear", "logarithmic" })
					{
						string modelType;
						ControlParams control;
						Logistic5PLParamConstraints c;
						VarianceModel vm;
						Load(Variant("<units>.*</units>", "<units>" + units + "</units>",
							"<concAxisTransform>.*</concAxisTransform>", "<concAxisTransform>" + conc + "</concAxisTransform>",
							"<varianceAxisTransform>.*</varianceAxisTransform>", "<varianceAxisTransform>" + var + "</varianceAxisTransform>"),
							out modelType, out control, out c, out vm);
						// Checks that each enum's name is exactly the XML text it was read from.
						Assert.Equal(units, vm.varAxisUnits.ToString());
						Assert.Equal(conc, vm.concAxisTransform.ToString());
						Assert.Equal(var, vm.varAxisTransform.ToString());
						Assert.Equal(0.05, vm.a);
					}
		}

		[Fact]
		public void OnlyAFileThatBreaksTheSchemaRaisesValidationEvents()
		{
			// The same events list collects from both loaders. The valid file must add nothing, so
			// that Assert.Single later counts only the second file's error.
			List<XmlValidationEventArgs> events = new List<XmlValidationEventArgs>();
			XmlLoader loader = new XmlLoader(FivePLFile, Schema);
			loader.XmlValidationEventSource += (sender, e) => events.Add(e);
			loader.Load();
			Assert.Empty(events);

			// Putting an unknown element before assayName breaks the schema without touching the
			// values the loader reads.
			loader = new XmlLoader(Variant("<assayName>", "<extra>1</extra><assayName>"), Schema);
			loader.XmlValidationEventSource += (sender, e) => events.Add(e);
			loader.Load();
			XmlValidationEventArgs error = Assert.Single(events);
			Assert.Equal(XmlSeverityType.Error, error.Severity);
			Assert.Contains("invalid child element 'extra'", error.Message);

			// With no subscriber the problem is passed over and the file still loads.
			loader = new XmlLoader(Variant("<assayName>", "<extra>1</extra><assayName>"), Schema);
			loader.Load();
			// The assay name is still read after the schema error is passed over.
			Assert.Equal("Test 5pl", loader.AssayName);
		}
	}
}
