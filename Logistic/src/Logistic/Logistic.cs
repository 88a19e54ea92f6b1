/*
 * Declares the COM-facing data types for evaluating, inverting and fitting 4PL and 5PL logistic
 * curves. They include enums for return and result codes, axis transforms and variance units, and
 * plain structs for points, coefficients, constraints, control settings, statistics and variance
 * model settings. ILogistic declares the curve operations, and IAssayXmlLoader declares reading
 * settings and points from an XML file. No implementation appears here: the structs hold only data
 * and the interfaces only signatures. The structs nest; for example, ConstraintInterval pairs two
 * Constraint values, and OutputStatistics gathers fit and termination statistics.
 */
using System.Xml.Schema;

using  com.ralvedor.math.geometry2d;
using  com.ralvedor.math.variancemodel;
using  com.ralvedor.math.util;
using  com.ralvedor.math.datamodel;
using  com.ralvedor.math.datamodel.logistic;

using AssayXmlLoader;
namespace Logistic
{
   /// <summary>
   /// Explicit values keep each member's number fixed for COM callers even if members are
   /// reordered.
   /// </summary>
   [System.Runtime.InteropServices.GuidAttribute("C0821146-4066-46d5-BFD4-C4E28AC341D0")] 
   public enum MethodReturnCodes
   {
      Success=0,
      WarningsOccurred=1,
      ErrorsOccurred=2
   }

   /// <summary>
   /// Member names match the linear and logarithmic strings that the XML loader compares, so
   /// ToString on a value gives the text the loader accepts.
   /// </summary>
   [System.Runtime.InteropServices.GuidAttribute("1F5DD3F7-E9D3-439c-AAF4-842A38D0AF36")] 
   public enum AxisTransforms
   {
      linear=0,
      logarithmic=1
   }

   /// <summary>
   /// Member names match the variance and cv unit strings that the XML loader compares.
   /// </summary>
   [System.Runtime.InteropServices.GuidAttribute("8D54876B-5884-473d-B895-943CBB9FE477")] 
   public enum VarianceAxisUnits
   {
      variance=0,
      cv=1
   }

   /// <summary>
   /// One positive value and many negative ones. ILogistic methods return such numbers as int
   /// arrays, so they go through int rather than through this enum type.
   /// </summary>
   [System.Runtime.InteropServices.GuidAttribute("FD4080F2-5FFC-490e-8F14-373C87DBF179")] 
   public enum ErrorWarningCodes
   {
      ResponsesAreNonmonotonic=1,
      LogisticParameterCNotPositive=-1,
      LogisticParameterGNotPositive=-2,
      ConcentrationsNegative=-3,
      ResponseNotBetweenParametersAandD=-4,
      NoTerminationCriteriaAreActive=-5,
      ActiveUpperConstraintIsLessThanLowerConstraintForParamA=-6,
      ActiveUpperConstraintIsLessThanLowerConstraintForParamB=-7,
      ActiveUpperConstraintIsLessThanLowerConstraintForParamC=-8,
      ActiveUpperConstraintIsLessThanLowerConstraintForParamD=-9,
      ActiveUpperConstraintIsLessThanLowerConstraintForParamG=-10,
      ParameterANotPositiveInPowerLawVarianceModel=-11,
      ParameterANotPositiveInExponentialVarianceModel=-12,
      ParameterANotPositiveInPowerLawCVModel=-13,
      ParameterANotPositiveInExponentialCVModel=-14,
      VarianceModelUnitsIllegalValue=-15,
      ConcAxisTransformIllegalValue=-16,
      VarAxisTransformIllegalValue=-17,
      DatasetContainsNegativeConcentrationPoints=-18,
      DegreesOfFreedomInModelIsZeroOrLess=-19
   }

   /// <summary>
   /// One bound of an interval; value is the limit and active says whether it applies.
   /// </summary>
   [System.Runtime.InteropServices.GuidAttribute("A887DEC3-2BF1-497f-8AF3-9E79F38919B6")] 
   public struct Constraint
   {
      public double value;
      public bool active;
   }

   /// <summary>
   /// Each side carries its own active flag, so an interval may be bounded on one side, both sides
   /// or neither.
   /// </summary>
   [System.Runtime.InteropServices.GuidAttribute("73B8B892-C72D-4bd6-8D77-C235CF54793C")] 
   public struct ConstraintInterval
   {
      public Constraint lo;
      public Constraint hi;
   }

   [System.Runtime.InteropServices.GuidAttribute("7B986442-1F9B-43d9-B005-275D40477D2D")] 
   public struct Datapoint
   {
      public double concentration;
      public double response;
   }

   [System.Runtime.InteropServices.GuidAttribute("1DB2FB63-B4B1-4763-BF48-2FFF440880F7")] 
   public struct Logistic4PLCoeffs
   {
      public double a;
      public double b;
      public double c;
      public double d;
   }

   [System.Runtime.InteropServices.GuidAttribute("52E89034-C204-4456-A530-FD7BB625A414")] 
   public struct Logistic4PLParamConstraints
   {
      public ConstraintInterval a;
      public ConstraintInterval b;
      public ConstraintInterval c;
      public ConstraintInterval d;
   }

   /// <summary>
   /// Same as the 4PL coefficients plus g.
   /// </summary>
   [System.Runtime.InteropServices.GuidAttribute("173A0640-79AD-4c6f-B7F3-A92E202C4953")] 
   public struct Logistic5PLCoeffs
   {
      public double a;
      public double b;
      public double c;
      public double d;
      public double g;
   }

   /// <summary>
   /// Has one interval per coefficient, including g. IAssayXmlLoader.Load returns this type
   /// whatever model type the file names.
   /// </summary>
   [System.Runtime.InteropServices.GuidAttribute("3325CFEC-839B-43ef-91E9-FC6BBFCCF941")] 
   public struct Logistic5PLParamConstraints
   {
      public ConstraintInterval a;
      public ConstraintInterval b;
      public ConstraintInterval c;
      public ConstraintInterval d;
      public ConstraintInterval g;
   }


   [System.Runtime.InteropServices.GuidAttribute("4F0AA401-46EB-4d16-8BF1-837DAED5EF86")] 
   public struct ToleranceCriterion
   {
      public double tolerance;
      public bool active;
   }

   [System.Runtime.InteropServices.GuidAttribute("20691EF6-0F03-4d68-904E-0505B89DA9F0")] 
   public struct MaxiterationCriterion
   {
      public int maxIterations;
      public bool active;
   }
   /// <summary>
   /// Each criterion has its own active flag, independent of the other.
   /// </summary>
   [System.Runtime.InteropServices.GuidAttribute("BE2C19FB-A612-4054-92E5-FAE3BBD2E76A")]
   public struct TerminationParams
   {
      public MaxiterationCriterion maxIteration;
      public ToleranceCriterion tolerance;
   }
   [System.Runtime.InteropServices.GuidAttribute("7CECD627-FD0E-4ade-B29E-E585BED4E353")] 
   public struct ControlParams
   {
      public TerminationParams termination;
   }

   [System.Runtime.InteropServices.GuidAttribute("734EA179-E9DF-4021-9854-51126A01DE0D")]
   public struct FitStatistics
   {
      public int DegreesOfFreedom;
      public double SSE;
      public double ResVar;
      public double FitProb;
   }

   [System.Runtime.InteropServices.GuidAttribute("725FC77C-34B5-4b44-9203-04BA7ABB2CA7")]
   public struct IterationStatistics
   {
      public int iterations;
      public bool terminatedOnMaxIterations;
   }
   [System.Runtime.InteropServices.GuidAttribute("6DAB9990-8F1D-478e-9DF2-8BF5A2711D22")]
   public struct ToleranceStatistics
   {
      public double tolerance;
      public bool terminatedOnTolerance;
   }
   [System.Runtime.InteropServices.GuidAttribute("B2FADB13-0AEB-4ce4-B9C2-427153DE1A43")]
   public struct TerminationStatistics
   {
      public IterationStatistics iterationStats;
      public ToleranceStatistics toleranceStats;
   }

   [System.Runtime.InteropServices.GuidAttribute("09505B01-1545-4481-B940-FD28922FEBE1")]
   public struct OutputStatistics
   {
      public FitStatistics fitStats;
      public TerminationStatistics terminationStats;
   }


   /// <summary>
   /// Settings for the variance model, as plain fields instead of the math library's model classes.
   /// Inside namespace Logistic, the simple name VarianceModel refers to this struct, not to the
   /// imported class of the same name.
   /// </summary>
   [System.Runtime.InteropServices.GuidAttribute("A2CEFEF1-2684-40fc-918A-8FB3D2A3039F")]
   public struct VarianceModel
   {
      public double responseOffset;
      public VarianceAxisUnits varAxisUnits;
      public AxisTransforms varAxisTransform;
      public AxisTransforms concAxisTransform;
      public double a;
      public double b;
      public int df;
   }

   /// <summary>
   /// Each operation returns an overall MethodReturnCodes and passes its results and an int array
   /// of codes through out parameters.
   /// </summary>
   public interface ILogistic
   {
      string GetResultCodeDescription( int code );
      MethodReturnCodes Logistic4PL( double concentration,
         double a,
         double b,
         double c,
         double d,
         out double response,
         out int[] codes);

      /// <summary>
      /// Takes a response and the four coefficients and gives a concentration through out
      /// parameters, with the same return and code pattern as Logistic4PL.
      /// </summary>
      MethodReturnCodes InverseLogistic4PL( 
         double response,
         double a, double b, double c, double d,
         out  double concentration,
         out int[] codes);

      MethodReturnCodes Logistic5PL( 
         double concentration, double a, double b, double c, double d, double g,
         out double response,
         out int[] codes);
         
      MethodReturnCodes InverseLogistic5PL( 
         double response,
         double a, double b, double c, double d, double g,
         out  double concentration,
         out int[] codes);

      /// <summary>
      /// Fits the coefficients to the data points under the given constraints, control settings and
      /// variance model, and reports the coefficients, statistics and codes through out parameters.
      /// </summary>
      MethodReturnCodes Fit4PL(
         ControlParams controlParams,
         Logistic4PLParamConstraints constraints,
         VarianceModel varianceModel,
         Datapoint[] datapoints,
         out Logistic4PLCoeffs logistic4PLCoeffs,
         out OutputStatistics outputStatistics,
         out int[] codes);

      MethodReturnCodes Fit5PL(
         ControlParams controlParams,
         Logistic5PLParamConstraints constraints,
         VarianceModel varianceModel,
         Datapoint[] datapoints,
         out Logistic5PLCoeffs logistic5PLCoeffs,
         out OutputStatistics outputStatistics,
         out int[] codes);

      Datapoint[] GetDatapointArray(int numberOfPoints);



   }


   /// <summary>
   /// Reads the same kind of assay file as the XmlLoader class, but returns its contents as the
   /// plain structs declared here.
   /// </summary>
   public interface IAssayXmlLoader
   {
      Datapoint[] Load(
         string filePath,
         string schemaPath,
         out string modelType,
         out ControlParams controlParams,
         out Logistic5PLParamConstraints logistic5PLParamConstraints,
         out VarianceModel vmParams);
   }



}
