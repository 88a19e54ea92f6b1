/*
 * Reads an assay XML file through XmlLoader, checked against a schema, and turns what it loaded
 * into the plain out-parameter structures that a nonlinear least squares curve fitter takes. Load
 * drives the whole path. It attaches a console validation handler and then loads the file. It
 * labels the curve model "4pl" or "5pl" and fills fixed termination settings. It copies the
 * per-parameter bounds, maps the variance model subtype to axis units and transforms, and finally
 * copies the (x, y) points. A variance model outside the handled subtypes ends the call with
 * LogisticModelException, and no state is kept between calls.
 */
using System;
using System.IO;
using System.Xml.Schema;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using AssayXmlLoader;
using com.ralvedor.math.datamodel;
using com.ralvedor.math.datamodel.logistic;
using com.ralvedor.math.variancemodel;

namespace Logistic
{
    /// <summary>
    /// The fixed Guid gives the class a stable identifier when it is exposed through COM interop.
    /// </summary>
    [Guid("BA27182C-285D-4eb5-9FE2-E163FAB1841F")]
    public class AssayXmlLoaderImpl : IAssayXmlLoader
    {
        /// <summary>
        /// The instance holds no fields, so every Load call builds its own XmlLoader and shares
        /// nothing with earlier calls.
        /// </summary>
        public AssayXmlLoaderImpl()
        {
        }

        /// <summary>
        /// Loads the datapoints from the given file path using the given XML schema.
        /// </summary>
        /// <returns>Array of datapoints</returns>
        /// <param name="filePath">File path to the XML file</param>
        /// <param name="schemaPath">The file name and path to the XML schema file</param>
        /// <param name="modelType">The lab model used to generate the curve</param>
        /// <param name="controlParams">Nonlinear least squares control parameters</param>
        /// <param name="logistic5PLParamConstraints">Logistic5P parameter constraints</param>
        /// <param name="vmParams">Variance model params</param>
        public Datapoint[] Load(string filePath, string schemaPath, out string modelType, out ControlParams controlParams, out Logistic5PLParamConstraints logistic5PLParamConstraints, out VarianceModel vmParams)
        {
            XmlLoader xmlLoader = new XmlLoader(filePath, schemaPath);
            // The handler is attached before Load so that validation events raised while the file
            // is read reach it. It only writes to the console and does not throw.
            xmlLoader.XmlValidationEventSource += ValidationHandler;
            xmlLoader.Load();

            // set assay params
            ScalarModel1d model = xmlLoader.CurveModel;
            // Any curve model that is not a FourPLModel gets the "5pl" label, and the 5pl branch
            // below then casts it to FivePLModel.
            modelType = model is FourPLModel ? "4pl" : "5pl";

            // Set control params
            controlParams.termination.maxIteration.active = false;
            controlParams.termination.maxIteration.maxIterations = 0;
            controlParams.termination.tolerance.active = true;
            controlParams.termination.tolerance.tolerance = 0.00000000000000005;

            // set the constraints for the given nonlinear engine
            if (modelType == "4pl")
            {
                FourPLModel fPLModel = (FourPLModel)model;
                ABCDConstraints constraints = fPLModel.Constraints;

                // Each of a, b, c and d has an active flag and a value for its upper and lower
                // bound, copied one to one from the model's constraints. A bound the file leaves
                // inactive stays inactive here.
                logistic5PLParamConstraints.a.hi.active = constraints.a.HiActive;
                logistic5PLParamConstraints.a.lo.active = constraints.a.LoActive;
                logistic5PLParamConstraints.a.hi.value = constraints.a.Hi;
                logistic5PLParamConstraints.a.lo.value = constraints.a.Lo;

                logistic5PLParamConstraints.b.hi.active = constraints.b.HiActive;
                logistic5PLParamConstraints.b.lo.active = constraints.b.LoActive;
                logistic5PLParamConstraints.b.hi.value = constraints.b.Hi;
                logistic5PLParamConstraints.b.lo.value = constraints.b.Lo;

                logistic5PLParamConstraints.c.hi.active = constraints.c.HiActive;
                logistic5PLParamConstraints.c.lo.active = constraints.c.LoActive;
                logistic5PLParamConstraints.c.hi.value = constraints.c.Hi;
                logistic5PLParamConstraints.c.lo.value = constraints.c.Lo;

                logistic5PLParamConstraints.d.hi.active = constraints.d.HiActive;
                logistic5PLParamConstraints.d.lo.active = constraints.d.LoActive;
                logistic5PLParamConstraints.d.hi.value = constraints.d.Hi;
                logistic5PLParamConstraints.d.lo.value = constraints.d.Lo;

                // A 4PL model has no g constraint, so both g bounds are left inactive and set to
                // 1.0. This is the value at which the standard five-parameter logistic reduces to
                // the four-parameter curve.
                logistic5PLParamConstraints.g.hi.active = false;
                logistic5PLParamConstraints.g.lo.active = false;
                logistic5PLParamConstraints.g.hi.value = 1.0;
                logistic5PLParamConstraints.g.lo.value = 1.0;
            }
            else if (modelType == "5pl")
            {
                FivePLModel fPLModel = (FivePLModel)model;
                ABCDGConstraints constraints = fPLModel.Constraints;

                // The 5PL branch copies the same flag and value pairs as the 4PL branch, and it
                // also takes g from the model instead of pinning it.
                logistic5PLParamConstraints.a.hi.active = constraints.a.HiActive;
                logistic5PLParamConstraints.a.lo.active = constraints.a.LoActive;
                logistic5PLParamConstraints.a.hi.value = constraints.a.Hi;
                logistic5PLParamConstraints.a.lo.value = constraints.a.Lo;

                logistic5PLParamConstraints.b.hi.active = constraints.b.HiActive;
                logistic5PLParamConstraints.b.lo.active = constraints.b.LoActive;
                logistic5PLParamConstraints.b.hi.value = constraints.b.Hi;
                logistic5PLParamConstraints.b.lo.value = constraints.b.Lo;

                logistic5PLParamConstraints.c.hi.active = constraints.c.HiActive;
                logistic5PLParamConstraints.c.lo.active = constraints.c.LoActive;
                logistic5PLParamConstraints.c.hi.value = constraints.c.Hi;
                logistic5PLParamConstraints.c.lo.value = constraints.c.Lo;

                logistic5PLParamConstraints.d.hi.active = constraints.d.HiActive;
                logistic5PLParamConstraints.d.lo.active = constraints.d.LoActive;
                logistic5PLParamConstraints.d.hi.value = constraints.d.Hi;
                logistic5PLParamConstraints.d.lo.value = constraints.d.Lo;

                logistic5PLParamConstraints.g.hi.active = constraints.g.HiActive;
                logistic5PLParamConstraints.g.lo.active = constraints.g.LoActive;
                logistic5PLParamConstraints.g.hi.value = constraints.g.Hi;
                logistic5PLParamConstraints.g.lo.value = constraints.g.Lo;
            }
            else
            {
                throw new LogisticModelException("Unknown curve model type");
            }

            // set the variance model params
            LinearFormVarianceModelBase varModel = null;
            // Only LinearFormVarianceModelBase subtypes are accepted. A null variance model also
            // fails this test and throws.
            if (xmlLoader.VarianceModel is LinearFormVarianceModelBase)
            {
                varModel = (LinearFormVarianceModelBase)xmlLoader.VarianceModel;
            }
            else
            {
                throw new LogisticModelException("Unknown variance model type.");
            }

            // The coefficients a and b come from the file, while df is always 999 and
            // responseOffset always 0.0, whatever the file holds.
            vmParams.a = varModel.a;
            vmParams.b = varModel.b;
            vmParams.df = 999;
            vmParams.responseOffset = 0.0;	//pegged to zero

            // Each subtype sets the units (cv or variance) and which axes are logarithmic. Linear
            // keeps both axes linear, Logarithmic logs concentration, Exponential logs the
            // variance axis, and PowerLaw logs both. For example, a PowerLawCvModel yields cv
            // units with variance and concentration axes both logarithmic.
            if (varModel is LinearCvModel)
            {
                vmParams.varAxisUnits = VarianceAxisUnits.cv;
                vmParams.varAxisTransform = AxisTransforms.linear;
                vmParams.concAxisTransform = AxisTransforms.linear;
            }
            else if (varModel is LinearVarianceModel)
            {
                vmParams.varAxisUnits = VarianceAxisUnits.variance;
                vmParams.varAxisTransform = AxisTransforms.linear;
                vmParams.concAxisTransform = AxisTransforms.linear;
            }
            else if (varModel is LogarithmicCvModel)
            {
                vmParams.varAxisUnits = VarianceAxisUnits.cv;
                vmParams.varAxisTransform = AxisTransforms.linear;
                vmParams.concAxisTransform = AxisTransforms.logarithmic;
            }
            else if (varModel is LogarithmicVarianceModel)
            {
                vmParams.varAxisUnits = VarianceAxisUnits.variance;
                vmParams.varAxisTransform = AxisTransforms.linear;
                vmParams.concAxisTransform = AxisTransforms.logarithmic;
            }
            else if (varModel is ExponentialCvModel)
            {
                vmParams.varAxisUnits = VarianceAxisUnits.cv;
                vmParams.varAxisTransform = AxisTransforms.logarithmic;
                vmParams.concAxisTransform = AxisTransforms.linear;
            }
            else if (varModel is ExponentialVarianceModel)
            {
                vmParams.varAxisUnits = VarianceAxisUnits.variance;
                vmParams.varAxisTransform = AxisTransforms.logarithmic;
                vmParams.concAxisTransform = AxisTransforms.linear;
            }
            else if (varModel is PowerLawCvModel)
            {
                vmParams.varAxisUnits = VarianceAxisUnits.cv;
                vmParams.varAxisTransform = AxisTransforms.logarithmic;
                vmParams.concAxisTransform = AxisTransforms.logarithmic;
            }
            else if (varModel is PowerLawVarianceModel)
            {
                vmParams.varAxisUnits = VarianceAxisUnits.variance;
                vmParams.varAxisTransform = AxisTransforms.logarithmic;
                vmParams.concAxisTransform = AxisTransforms.logarithmic;
            }
            else
            {
                // A LinearFormVarianceModelBase subtype not named in the chain above ends up here,
                // even though it passed the earlier type test.
                throw new LogisticModelException("Unknown variance model type.");
            }

            // set the datapoints
            ScalarDataset1d dataset = xmlLoader.CurveModel.getData();
            ScalarModelpoint1d[] dataPoints = dataset.getData();
            // The output array is sized from getDataCount, while the loop below walks the array
            // returned by getData.
            Datapoint[] datapoints = new Datapoint[dataset.getDataCount()];
            for (int i = 0; i < dataPoints.Length; i++)
            {
                // Each point's x becomes its concentration and its y its response, keeping the
                // dataset's order.
                datapoints[i].concentration = dataPoints[i].getX();
                datapoints[i].response = dataPoints[i].getY();
            }

            // An empty dataset yields an empty array rather than null.
            return datapoints;
        }

        // The validationHandler delegate to hook up to the event Validation in XmlLoader
        static void ValidationHandler(object sender, XmlValidationEventArgs args)
        {
            // Only the severity and message are printed. Validation problems are not returned to
            // Load's caller or recorded anywhere else.
            Console.WriteLine("***Validation error");
            Console.WriteLine("\tSeverity:{0}", args.Severity);
            Console.WriteLine("\tMessage:{0}", args.Message);
        }
    }
}
