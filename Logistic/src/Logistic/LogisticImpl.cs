/*
 * Implements ILogistic on top of a math library. It evaluates the four- and five-parameter
 * logistic curves and their inverses, and fits those curves to weighted datapoints. Every public
 * operation validates its inputs first and reports each problem as an integer from
 * ErrorWarningCodes, with null meaning no codes; GetResultCodeDescription turns a code into text.
 * A fit calls make4PLModel or make5PLModel, which shift responses, check constraints, build the
 * variance model and the weighted dataset, then it minimizes with a Powell minimizer and shifts a
 * and d back by the response offset.
 */
using System.Collections;

using Microsoft.Win32;
using System.Runtime.InteropServices;


using com.ralvedor.math.datamodel;
using com.ralvedor.math.datamodel.logistic;
using com.ralvedor.math.function;
using com.ralvedor.math.variancemodel;
using com.ralvedor.math.geometry2d;
using com.ralvedor.math.minimize;
using com.ralvedor.math.probability.distributions;
using com.ralvedor.math.util;


namespace Logistic
{
	/// <summary>
	/// The fixed GUID gives this class a stable identity for COM clients.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("2DE07602-7FA5-4db6-AF31-FE58885909CB")]
	public class LogisticImpl : ILogistic
	{
		/// <summary>
		/// One function object per curve kind is reused by every call; each public method sets the
		/// parameters just before evaluating.
		/// </summary>
		private FourPLFunction fourPLFunction = null;
		private FourPLInverseFunction fourPLInverseFunction = null;
		private FivePLFunction fivePLFunction = null;
		private FivePLInverseFunction fivePLInverseFunction = null;

		/// <summary>
		/// All four function objects are created up front so the evaluation methods never meet a
		/// null field.
		/// </summary>
		public LogisticImpl()
		{
			fourPLFunction = new FourPLFunction();
			fourPLInverseFunction = new FourPLInverseFunction();
			fivePLFunction = new FivePLFunction();
			fivePLInverseFunction = new FivePLInverseFunction();
		}


		/// <summary>
		/// Maps any code returned by this class back to its message. The int is cast to
		/// ErrorWarningCodes, and any value without a case, including values outside the enum,
		/// yields "Unknown code".
		/// </summary>
		public string GetResultCodeDescription(int code)
		{
			switch ((ErrorWarningCodes) code)
			{
				case ErrorWarningCodes.LogisticParameterCNotPositive:
					return "Parameter \"c\" of the 4PL and 5PL functions must be nonnegative.";
				case ErrorWarningCodes.LogisticParameterGNotPositive:
					return "Parameter \"g\" of the 5PL function must be positive.";
				case ErrorWarningCodes.ConcentrationsNegative:
					return "Concentration values must be nonnegative in the logistic functions.";
				case ErrorWarningCodes.ResponseNotBetweenParametersAandD:
					return "Response values must fall between parameters a and d inclusive in the inverse logistic functions.";
				case ErrorWarningCodes.NoTerminationCriteriaAreActive:
					return	"Neither tolerance termination or iteration termination has been specified in the fitting algorithm.  One or both must be specified.";
				case ErrorWarningCodes.ActiveUpperConstraintIsLessThanLowerConstraintForParamA:
					return	"The upper constraint for logistic parameter \"a\" must be less than the lower constraint when both constraints are enabled.";
				case ErrorWarningCodes.ActiveUpperConstraintIsLessThanLowerConstraintForParamB:
					return	"The upper constraint for logistic parameter \"b\" must be less than the lower constraint when both constraints are enabled.";
				case ErrorWarningCodes.ActiveUpperConstraintIsLessThanLowerConstraintForParamC:
					return	"The upper constraint for logistic parameter \"c\"must be less than the lower constraint when both constraints are enabled.";
				case ErrorWarningCodes.ActiveUpperConstraintIsLessThanLowerConstraintForParamD:
					return	"The upper constraint for logistic parameter \"d\" must be less than the lower constraint when both constraints are enabled.";
				case ErrorWarningCodes.ActiveUpperConstraintIsLessThanLowerConstraintForParamG:
					return	"The upper constraint for logistic parameter \"g\" must be less than the lower constraint when both constraints are enabled.";
				case ErrorWarningCodes.ParameterANotPositiveInPowerLawVarianceModel:
					return	"Parameter \"A\" in the power-law variance model must be positive.";
				case ErrorWarningCodes.ParameterANotPositiveInExponentialVarianceModel:
					return	"Parameter \"A\" in the exponential variance model must be positive.";
				case ErrorWarningCodes.ParameterANotPositiveInPowerLawCVModel:
					return	"Parameter \"A\" in the power-law CV model must be positive.";
				case ErrorWarningCodes.ParameterANotPositiveInExponentialCVModel:
					return	"Parameter \"A\" in the exponential CV model must be positive.";
				case ErrorWarningCodes.VarianceModelUnitsIllegalValue:
					return "Unknown variance units specified in the variance model.";
				case ErrorWarningCodes.ConcAxisTransformIllegalValue:
					return "Unknown concentration axis transform in the variance model.";
				case ErrorWarningCodes.VarAxisTransformIllegalValue:
					return "Unknown variance axis transform in the variance model.";
				case ErrorWarningCodes.DatasetContainsNegativeConcentrationPoints:
					return "Supplied dataset contains at least one datapoint that has a negative concentration.";
				case ErrorWarningCodes.DegreesOfFreedomInModelIsZeroOrLess:
					return "Too few datapoints to fit.";
				case ErrorWarningCodes.ResponsesAreNonmonotonic:
					return "Responses are nonmonotonic.";
				default:
					return "Unknown code";
			}
		}
		#region Logistic functions

		#region ILogistic Members

		/// <summary>
		/// Evaluates the 4PL curve at one concentration. Validation runs before the shared function
		/// object is touched. On error, response stays 0 and codes holds every problem found; on
		/// success, codes is null. Example: concentration -1 with c = 0 returns
		/// ConcentrationsNegative then LogisticParameterCNotPositive.
		/// </summary>
		public MethodReturnCodes Logistic4PL(double concentration, double a, double b, double c, double d, out double response, out int[] codes)
		{
			response	= 0;

			if ((codes = detectErrorsInLogistic4PL(concentration, a, b, c, d)) != null)
			{
				return MethodReturnCodes.ErrorsOccurred;
			}
			fourPLFunction.setParameters(a, b, c, d);
			// The response is whatever the library function returns for these parameters; no range
			// check is applied to the output.
			response	= fourPLFunction.f(concentration);
			return MethodReturnCodes.Success;
		}

		/// <summary>
		/// On error concentration stays 0. The response must lie in the closed range between a and d.
		/// </summary>
		public MethodReturnCodes InverseLogistic4PL(double response, double a, double b, double c, double d, out double concentration, out int[] codes)
		{
			// Zeroed first so an error return still leaves a defined value.
			concentration	= 0;
			if ((codes = detectErrorsInInverseLogistic4PL(response, a, b, c, d)) != null)
			{
				return MethodReturnCodes.ErrorsOccurred;
			}
			// Parameters are set only after validation passes, so a rejected call leaves the
			// shared inverse function with the parameters of the last successful call.
			fourPLInverseFunction.setParameters(a, b, c, d);
			concentration	= fourPLInverseFunction.f(response);
			return MethodReturnCodes.Success;
		}

		/// <summary>
		/// Same flow as Logistic4PL, with the extra parameter g, which must be strictly positive
		/// alongside c.
		/// </summary>
		public MethodReturnCodes Logistic5PL(double concentration, double a, double b, double c, double d, double g, out double response, out int[] codes)
		{
			response	= 0;

			if ((codes = detectErrorsInLogistic5PL(concentration, a, b, c, d, g)) != null)
			{
				return MethodReturnCodes.ErrorsOccurred;
			}
			fivePLFunction.setParameters(a, b, c, d, g);
			response	= fivePLFunction.f(concentration);
			return MethodReturnCodes.Success;
		}

		/// <summary>
		/// Inverts the 5PL curve. The response must lie between a and d in either order, and c and
		/// g must be positive; otherwise concentration stays 0 and codes lists each failure.
		/// </summary>
		public MethodReturnCodes InverseLogistic5PL(double response, double a, double b, double c, double d, double g, out double concentration, out int[] codes)
		{
			concentration	= 0;
			if ((codes = detectErrorsInInverseLogistic5PL(response, a, b, c, d, g)) != null)
			{
				return MethodReturnCodes.ErrorsOccurred;
			}
			fivePLInverseFunction.setParameters(a, b, c, d, g);
			concentration	= fivePLInverseFunction.f(response);
			return MethodReturnCodes.Success;
		}
		#endregion
		#endregion

		/// <summary>
		/// Collects every failed check rather than stopping at the first, so callers see all
		/// problems at once. The list is created only on the first failure, and null is returned
		/// when nothing failed. Parameters a, b and d are not checked here.
		/// </summary>
		private int[] detectErrorsInLogistic4PL(double concentration, double a, double b, double c, double d)
		{
			ArrayList	list = null;
			int[] codes = null;

			// Only strictly negative concentrations are rejected, as in the 5PL checks.
			if (concentration < 0)
			{
				list = (list==null ? new ArrayList() : list);
				list.Add(ErrorWarningCodes.ConcentrationsNegative);
			}
			// A zero c is rejected as well as a negative one.
			if (c <= 0)
			{
				list = (list==null ? new ArrayList() : list);
				list.Add(ErrorWarningCodes.LogisticParameterCNotPositive);
			}
			if (list != null)
			{
				codes	= ListToArrayOfInts(list);
			}
			return codes;
		}

		/// <summary>
		/// Only c and the response range are checked. The range runs from the smaller of a and d to
		/// the larger, so rising and falling curves both pass.
		/// </summary>
		private int[] detectErrorsInInverseLogistic4PL(double response, double a, double b, double c, double d)
		{
			ArrayList	list = null;
			int[] codes = null;

			// Example: with a = 2 and d = 0.1, the allowed range is 0.1 to 2, so a response of 1
			// passes and 2.5 fails. The bounds themselves pass.
			if (response < System.Math.Min(a, d) || response > System.Math.Max(a, d))
			{
				list = (list==null ? new ArrayList() : list);
				list.Add(ErrorWarningCodes.ResponseNotBetweenParametersAandD);
			}
			if (c <= 0)
			{
				list = (list==null ? new ArrayList() : list);
				list.Add(ErrorWarningCodes.LogisticParameterCNotPositive);
			}
			if (list != null)
			{
				codes	= ListToArrayOfInts(list);
			}
			return codes;
		}

		/// <summary>
		/// Same pattern as the 4PL check, with one more rule: g must be strictly greater than zero.
		/// Codes appear in check order: concentration, then c, then g.
		/// </summary>
		private int[] detectErrorsInLogistic5PL(double concentration, double a, double b, double c, double d, double g)
		{
			ArrayList	list = null;
			int[] codes = null;

			if (concentration < 0)
			{
				list = (list==null ? new ArrayList() : list);
				list.Add(ErrorWarningCodes.ConcentrationsNegative);
			}
			if (c <= 0)
			{
				list = (list==null ? new ArrayList() : list);
				list.Add(ErrorWarningCodes.LogisticParameterCNotPositive);
			}
			if (g <= 0)
			{
				list = (list==null ? new ArrayList() : list);
				list.Add(ErrorWarningCodes.LogisticParameterGNotPositive);
			}
			if (list != null)
			{
				codes	= ListToArrayOfInts(list);
			}
			return codes;
		}

		/// <summary>
		/// Combines the inverse range rule with the c and g positivity rules. Because the range
		/// uses the smaller and larger of a and d, a curve with a above d is accepted too.
		/// </summary>
		private int[] detectErrorsInInverseLogistic5PL(double response, double a, double b, double c, double d, double g)
		{
			ArrayList	list = null;
			int[] codes = null;

			if (response < System.Math.Min(a, d) || response > System.Math.Max(a, d))
			{
				list = (list==null ? new ArrayList() : list);
				list.Add(ErrorWarningCodes.ResponseNotBetweenParametersAandD);
			}
			if (c <= 0)
			{
				list = (list==null ? new ArrayList() : list);
				list.Add(ErrorWarningCodes.LogisticParameterCNotPositive);
			}
			if (g <= 0)
			{
				list = (list==null ? new ArrayList() : list);
				list.Add(ErrorWarningCodes.LogisticParameterGNotPositive);
			}
			if (list != null)
			{
				codes	= ListToArrayOfInts(list);
			}
			return codes;
		}


		/// <summary>
		/// A fit needs at least one termination rule active. When both are off, a single
		/// NoTerminationCriteriaAreActive code is returned, otherwise null. The tolerance and
		/// iteration limit values themselves are not checked.
		/// </summary>
		private int[] detectErrorsInControlParameters(ControlParams controlParams)
		{
			int[] codes = null;

			if (!controlParams.termination.maxIteration.active && !controlParams.termination.tolerance.active)
			{
				codes		= new int[1];
				codes[0]	= (int) ErrorWarningCodes.NoTerminationCriteriaAreActive;
			}
			return codes;

		}
		#region Logistic curve fitting functions

		#region ILogistic Members

		/// <summary>
		/// Fits the 4PL curve to the datapoints. Model checks and control checks both run before
		/// either result is acted on, so one call reports all errors together. Warnings from
		/// building the dataset come back in codes and turn Success into WarningsOccurred. A
		/// failure inside the minimizer surfaces as a FittingException, not as a code.
		/// </summary>
		public MethodReturnCodes Fit4PL(
			ControlParams controlParams, 
			Logistic4PLParamConstraints constraints, 
			VarianceModel varianceModelParams, 
			Datapoint[] datapoints, 
			out Logistic4PLCoeffs logistic4PLCoeffs, 
			out OutputStatistics outputStats, 
			out int[] codes)
		{
			codes	=	null;
			ArrayList	codeList	=	null;
			FourPLModel					fourPLModel;
			int[]			modelCodes;

			// Every out field is zeroed first so that an early error return still hands the caller
			// defined values.
			logistic4PLCoeffs.a							= 0;
			logistic4PLCoeffs.b							= 0;
			logistic4PLCoeffs.c							= 0;
			logistic4PLCoeffs.d							= 0;
			outputStats.fitStats.DegreesOfFreedom		= 0;
			outputStats.fitStats.SSE					= 0;
			outputStats.fitStats.ResVar					= 0;
			outputStats.fitStats.FitProb				= 0;
			outputStats.terminationStats.iterationStats.iterations				= 0;
			outputStats.terminationStats.iterationStats.terminatedOnMaxIterations	=	false;
			outputStats.terminationStats.toleranceStats.tolerance				= 0;
			outputStats.terminationStats.toleranceStats.terminatedOnTolerance	=	false;

			int[]		controlCodes	=	null;



			// codes receives only dataset warnings here, while modelCodes holds errors.
			// fourPLModel is left null when constraint, variance-model or dataset errors occur.
			modelCodes = make4PLModel(constraints, varianceModelParams, datapoints, out fourPLModel, out codes);
			controlCodes	= detectErrorsInControlParameters(controlParams);

			codeList	= new ArrayList();
			if (modelCodes!=null)
				codeList.AddRange(modelCodes);
			if (controlCodes!=null)
				codeList.AddRange(controlCodes);

			// On error, any warnings are appended after the errors, so the caller gets one array
			// and ErrorsOccurred even if some entries are warnings.
			if (codeList.Count > 0)
			{
				if (codes!=null)
					codeList.AddRange(codes);
				codes	= ListToArrayOfInts(codeList);
				return MethodReturnCodes.ErrorsOccurred;
			}

			// Now fit the data

			PowellHeuristicMinimizer	minimizer	= new PowellHeuristicMinimizer();
			// Both termination flags and both limits are forwarded unchanged from controlParams,
			// including the limit of a rule that is switched off.
			minimizer.setFunctionToMinimize(fourPLModel.getMinimizable());
			minimizer.setUseFTol(controlParams.termination.tolerance.active);
			minimizer.setUseMaxIterations(controlParams.termination.maxIteration.active);
			minimizer.setRequiredFTol(controlParams.termination.tolerance.tolerance);
			minimizer.setMaxIterations(controlParams.termination.maxIteration.maxIterations);

			try
			{
				minimizer.minimize();
			}
			catch (MinimizerException me)
			{
				// The MinimizerException is kept as the inner exception so its details reach the
				// caller.
				throw new FittingException("An exception occurred during fitting.", me);
			}

			// The final point is read as a, b, c, d in that order. Only a and d are shifted back
			// by the offset that undoOffsetInData added to the responses. Example: with offset 10,
			// a fitted a of 12 is reported as 2.
			logistic4PLCoeffs = reapplyOffset(
				minimizer.getFinalPoint()[0],
				minimizer.getFinalPoint()[1],
				minimizer.getFinalPoint()[2],
				minimizer.getFinalPoint()[3],
				varianceModelParams);

			// df is positive here because make4PLModel turns a df of zero or less into an error,
			// so the division below is never by zero.
			int df		= fourPLModel.getDf();
			// The SSE is taken as the minimized function evaluated once more at the final point.
			double sse	= minimizer.getFunctionToMinimize().f(minimizer.getFinalPoint());
			double mse	= sse / df;
			ChiSquare chiSquare = new ChiSquare();
			// The fit probability comes from the chi-square routine, with the SSE as the statistic
			// and df as the degrees of freedom.
			double fitProb =  chiSquare.chiSquare(sse, df);

			outputStats.fitStats.DegreesOfFreedom		= df;
			outputStats.fitStats.SSE					= sse;
			outputStats.fitStats.ResVar					= mse;
			outputStats.fitStats.FitProb				= fitProb;
			// The minimizer's iteration count is cast to int for the output structure.
			outputStats.terminationStats.iterationStats.iterations				= (int) minimizer.getActualIterations();
			outputStats.terminationStats.iterationStats.terminatedOnMaxIterations	= minimizer.isStoppedOnMaxIterations();
			outputStats.terminationStats.toleranceStats.tolerance				= minimizer.getActualFTol();
			outputStats.terminationStats.toleranceStats.terminatedOnTolerance	= minimizer.isStoppedOnFTol();

			// Success only when building the dataset raised no warning.
			return (codes==null? MethodReturnCodes.Success : MethodReturnCodes.WarningsOccurred);
		}

		/// <summary>
		/// Mirrors Fit4PL for the five-parameter model. g is the fifth value of the minimizer's
		/// final point and, like b and c, is not shifted by the response offset.
		/// </summary>
		public MethodReturnCodes Fit5PL(
			ControlParams controlParams, 
			Logistic5PLParamConstraints constraints, 
			VarianceModel varianceModelParams, 
			Datapoint[] datapoints, 
			out Logistic5PLCoeffs logistic5PLCoeffs, 
			out OutputStatistics outputStats, 
			out int[] codes)
		{

			// Zeroed before validation so that early error returns leave defined out values.
			logistic5PLCoeffs.a							=	0;
			logistic5PLCoeffs.b							=	0;
			logistic5PLCoeffs.c							=	0;
			logistic5PLCoeffs.d							=	0;
			logistic5PLCoeffs.g							=	0;
			outputStats.fitStats.DegreesOfFreedom		=	0;
			outputStats.fitStats.SSE					=	0;
			outputStats.fitStats.ResVar					=	0;
			outputStats.fitStats.FitProb				=	0;
			outputStats.terminationStats.iterationStats.iterations				=	0;
			outputStats.terminationStats.iterationStats.terminatedOnMaxIterations	=	false;
			outputStats.terminationStats.toleranceStats.tolerance				=	0;
			outputStats.terminationStats.toleranceStats.terminatedOnTolerance	=	false;

			FivePLModel					fivePLModel;
			int[]			modelCodes;

			modelCodes = make5PLModel(constraints, varianceModelParams, datapoints, out fivePLModel, out codes);

			int[]		controlCodes	=	null;

			controlCodes	= detectErrorsInControlParameters(controlParams);

			ArrayList	codeList	= new ArrayList();
			if (modelCodes!=null)
				codeList.AddRange(modelCodes);
			if (controlCodes!=null)
				codeList.AddRange(controlCodes);
			// Errors come first, then any warnings, in one array, with ErrorsOccurred as the
			// result.
			if (codeList.Count > 0)
			{
				if (codes!=null)
					codeList.AddRange(codes);
				codes	= ListToArrayOfInts(codeList);
				return MethodReturnCodes.ErrorsOccurred;
			}

			// Now fit the data

			PowellHeuristicMinimizer	minimizer	= new PowellHeuristicMinimizer();
			minimizer.setFunctionToMinimize(fivePLModel.getMinimizable());
			minimizer.setUseFTol(controlParams.termination.tolerance.active);
			minimizer.setUseMaxIterations(controlParams.termination.maxIteration.active);
			minimizer.setRequiredFTol(controlParams.termination.tolerance.tolerance);
			minimizer.setMaxIterations(controlParams.termination.maxIteration.maxIterations);

			try
			{
				minimizer.minimize();
			}
			catch (MinimizerException me)
			{
				throw new FittingException("An exception occurred during fitting.", me);
			}
			logistic5PLCoeffs = reapplyOffset(
				minimizer.getFinalPoint()[0],
				minimizer.getFinalPoint()[1],
				minimizer.getFinalPoint()[2],
				minimizer.getFinalPoint()[3],
				minimizer.getFinalPoint()[4],
				varianceModelParams);

			// df is positive here, because make5PLModel rejects a df of zero or less.
			int df		= fivePLModel.getDf();
			double sse	= minimizer.getFunctionToMinimize().f(minimizer.getFinalPoint());
			double mse	= sse / df;
			ChiSquare chiSquare = new ChiSquare();
			double fitProb =  chiSquare.chiSquare(sse, df);

			outputStats.fitStats.DegreesOfFreedom		= df;
			outputStats.fitStats.SSE					= sse;
			outputStats.fitStats.ResVar					= mse;
			outputStats.fitStats.FitProb				= fitProb;
			outputStats.terminationStats.iterationStats.iterations				= (int) minimizer.getActualIterations();
			outputStats.terminationStats.iterationStats.terminatedOnMaxIterations	= minimizer.isStoppedOnMaxIterations();
			outputStats.terminationStats.toleranceStats.tolerance				= minimizer.getActualFTol();
			outputStats.terminationStats.toleranceStats.terminatedOnTolerance	= minimizer.isStoppedOnFTol();
			return (codes==null? MethodReturnCodes.Success : MethodReturnCodes.WarningsOccurred);

		}

		#endregion
		#endregion
	
		/// <summary>
		/// Allocates an array of the requested length with entries at their default value, for
		/// callers that fill it before passing it to Fit4PL or Fit5PL.
		/// </summary>
		public Datapoint[] GetDatapointArray(int numberOfPoints)
		{
			return new Datapoint[numberOfPoints];
		}

		/// <summary>
		/// Builds the 4PL model in a fixed order: shift responses, validate constraints, build the
		/// variance model, build the weighted dataset, then check degrees of freedom. Constraint
		/// errors are collected without stopping. A variance model error returns at once because
		/// the dataset needs that model. On success it returns null with the model set, and
		/// warnings carries the nonmonotonic flag from makeDataset.
		/// </summary>
		private int[] make4PLModel(
			Logistic4PLParamConstraints comConstraints,
			VarianceModel varianceModelParams,
			Datapoint[] datapts,
			out FourPLModel fourPLModel,
			out int[] warnings)
		{
			fourPLModel		= null;
			warnings		= null;
			ArrayList	list	= new ArrayList();

			// Responses are shifted before the variance model weighs them, so variances are
			// evaluated at the offset responses.
			Datapoint[]				datapoints		= undoOffsetInData(datapts, varianceModelParams);
			ABCDConstraints			constraints;
			int[]					constraintCodes	= makeConstraints(comConstraints, out constraints);

			if (constraintCodes!=null)
				list.AddRange(constraintCodes);

			com.ralvedor.math.variancemodel.VarianceModel		varianceModel;
			int[]					modelCodes		= makeVarianceModel(varianceModelParams, out varianceModel);

			// Returning here skips makeDataset, so dataset errors such as negative concentrations
			// are not reported alongside variance model errors.
			if (modelCodes != null)
			{
				list.AddRange(modelCodes);
				return ListToArrayOfInts(list);
			}

			ScalarDataset1d			dataset;
			int[]					datasetCodes	= makeDataset(datapoints, varianceModel, out dataset, out warnings);

			if (datasetCodes!=null)
				list.AddRange(datasetCodes);

			// Any constraint or dataset error stops the build before a model is created, leaving
			// fourPLModel null.
			if (list.Count > 0)
				return ListToArrayOfInts(list);

			fourPLModel				= new FourPLModel();
			fourPLModel.Constraints	= constraints;
			fourPLModel.setData(dataset);
			// Degrees of freedom can only be read after setData. When the check fails, the model
			// stays assigned through the out parameter while the error code is returned.
			if (fourPLModel.getDf()<=0)
			{
				list.Add(ErrorWarningCodes.DegreesOfFreedomInModelIsZeroOrLess);
				return ListToArrayOfInts(list);
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Same sequence as make4PLModel, using ABCDGConstraints and a FivePLModel.
		/// </summary>
		private int[] make5PLModel(
			Logistic5PLParamConstraints comConstraints,
			VarianceModel varianceModelParams,
			Datapoint[] datapts,
			out FivePLModel fivePLModel,
			out int[] warnings)
		{
			fivePLModel	= null;
			warnings		= null;
			ArrayList	list	= new ArrayList();

			Datapoint[]				datapoints		= undoOffsetInData(datapts, varianceModelParams);
			ABCDGConstraints		constraints;
			int[]					constraintCodes	= makeConstraints(comConstraints, out constraints);

			if (constraintCodes!=null)
				list.AddRange(constraintCodes);

			com.ralvedor.math.variancemodel.VarianceModel		varianceModel;
			int[]					modelCodes		= makeVarianceModel(varianceModelParams, out varianceModel);

			if (modelCodes != null)
			{
				list.AddRange(modelCodes);
				return ListToArrayOfInts(list);
			}

			ScalarDataset1d			dataset;
			int[]					datasetCodes	= makeDataset(datapoints, varianceModel, out dataset, out warnings);

			if (datasetCodes!=null)
				list.AddRange(datasetCodes);

			if (list.Count > 0)
				return ListToArrayOfInts(list);

			fivePLModel				= new FivePLModel();
			fivePLModel.Constraints	= constraints;
			fivePLModel.setData(dataset);
			if (fivePLModel.getDf()<=0)
			{
				list.Add(ErrorWarningCodes.DegreesOfFreedomInModelIsZeroOrLess);
				return ListToArrayOfInts(list);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Validates the three enum settings, then picks one of eight model classes from the units
		/// (variance or cv), the variance axis transform and the concentration axis transform.
		/// Example: cv units with a logarithmic variance axis and a logarithmic concentration axis
		/// give PowerLawCvModel. The four models on a logarithmic variance axis require a &gt; 0.
		/// On success it returns null with the model set.
		/// </summary>
		private int[] makeVarianceModel(VarianceModel varianceModelParams, out com.ralvedor.math.variancemodel.VarianceModel varianceModel)
		{
			varianceModel = null;

			ArrayList list = new ArrayList();
			// Each setting must be one of its two supported enum values; any other numeric value
			// is flagged.
			if (varianceModelParams.varAxisUnits != VarianceAxisUnits.variance && varianceModelParams.varAxisUnits != VarianceAxisUnits.cv)
			{
				list.Add(ErrorWarningCodes.VarianceModelUnitsIllegalValue);
			}
			if (varianceModelParams.concAxisTransform != AxisTransforms.linear && varianceModelParams.concAxisTransform != AxisTransforms.logarithmic)
			{
				list.Add(ErrorWarningCodes.ConcAxisTransformIllegalValue);
			}
			if (varianceModelParams.varAxisTransform != AxisTransforms.linear && varianceModelParams.varAxisTransform != AxisTransforms.logarithmic)
			{
				list.Add(ErrorWarningCodes.VarAxisTransformIllegalValue);
			}
			// All enum errors are reported together before a model is chosen, so the branches
			// below always meet a valid combination.
			if (list.Count>0)
			{
				int[] codes	= ListToArrayOfInts(list);
				return codes;
			}

			if (varianceModelParams.varAxisUnits	== VarianceAxisUnits.variance)
			{
				if (varianceModelParams.varAxisTransform == AxisTransforms.linear)
				{
					if (varianceModelParams.concAxisTransform == AxisTransforms.linear)
					{
						varianceModel	= new LinearVarianceModel(varianceModelParams.a, varianceModelParams.b);
					}
					else if (varianceModelParams.concAxisTransform == AxisTransforms.logarithmic)
					{
						varianceModel	= new LogarithmicVarianceModel(varianceModelParams.a, varianceModelParams.b);
					}
				}
				else if (varianceModelParams.varAxisTransform == AxisTransforms.logarithmic)
				{
					if (varianceModelParams.concAxisTransform == AxisTransforms.linear)
					{
						// The exponential variant needs a strictly positive a. The code is
						// returned on its own, since the list is empty at this point.
						if (varianceModelParams.a<=0)
						{
							list.Add(ErrorWarningCodes.ParameterANotPositiveInExponentialVarianceModel);
							return ListToArrayOfInts(list);
						}
						varianceModel	= new ExponentialVarianceModel(varianceModelParams.a, varianceModelParams.b);
					}
					else if (varianceModelParams.concAxisTransform == AxisTransforms.logarithmic)
					{
						if (varianceModelParams.a <=0)
						{
							list.Add(ErrorWarningCodes.ParameterANotPositiveInPowerLawVarianceModel);
							return ListToArrayOfInts(list);
						}
						varianceModel	= new PowerLawVarianceModel(varianceModelParams.a, varianceModelParams.b);
					}
				}
			}
			else if (varianceModelParams.varAxisUnits	== VarianceAxisUnits.cv)
			{
				if (varianceModelParams.varAxisTransform == AxisTransforms.linear)
				{
					if (varianceModelParams.concAxisTransform == AxisTransforms.linear)
					{
						varianceModel	= new LinearCvModel(varianceModelParams.a, varianceModelParams.b);
					}
					else if (varianceModelParams.concAxisTransform == AxisTransforms.logarithmic)
					{
						varianceModel	= new LogarithmicCvModel(varianceModelParams.a, varianceModelParams.b);
					}
				}
				else if (varianceModelParams.varAxisTransform == AxisTransforms.logarithmic)
				{
					if (varianceModelParams.concAxisTransform == AxisTransforms.linear)
					{
						if (varianceModelParams.a<=0)
						{
							list.Add(ErrorWarningCodes.ParameterANotPositiveInExponentialCVModel);
							return ListToArrayOfInts(list);
						}
						varianceModel	= new ExponentialCvModel(varianceModelParams.a, varianceModelParams.b);
					}
					else if (varianceModelParams.concAxisTransform == AxisTransforms.logarithmic)
					{
						if (varianceModelParams.a <=0)
						{
							list.Add(ErrorWarningCodes.ParameterANotPositiveInPowerLawCVModel);
							return ListToArrayOfInts(list);
						}
						varianceModel	= new PowerLawCvModel(varianceModelParams.a, varianceModelParams.b);
					}
				}
			}
			// Reached only after one branch has assigned varianceModel, because every valid
			// combination assigns one and each a <= 0 case has already returned.
			return null;
		}

		/// <summary>
		/// Turns datapoints into a sorted dataset that carries replicates, weighted by the inverse
		/// of the modelled variance. Every point is checked for a negative concentration before any
		/// work, and the first one found ends the call with a single code. The only warning is for
		/// nonmonotonic mean responses, which still lets the fit proceed.
		/// </summary>
		private int[] makeDataset(Datapoint[] datapoints, com.ralvedor.math.variancemodel.VarianceModel vm, out ScalarDataset1d dataset, out int[] warnings)
		{
			dataset	=	null;
			warnings	=	null;
			ArrayList	list	=	new ArrayList();
			foreach(Datapoint dp in datapoints)
			{
				if (dp.concentration<0)
				{
					list.Add(ErrorWarningCodes.DatasetContainsNegativeConcentrationPoints);
					return ListToArrayOfInts(list);
				}
			}
			// Make ScalarModelpoints
			ScalarModelpoint1d[] modelpoints = new ScalarModelpoint1d	[datapoints.Length];
			double concentration, response;
			for (int i=0; i<datapoints.Length; i++)
			{
				concentration	= datapoints[i].concentration;
				response		= datapoints[i].response;
				// The weight is 1 divided by the variance at the point. Example: a modelled
				// variance of 4 gives weight 0.25, so a point with higher variance counts less.
				modelpoints[i]	= new DefaultScalarModelpoint1d(1/vm.getVariance(new Point(concentration, response)), concentration, response);
			}
			// Compute reps
			int[][] reps		= ScalarDataset1dOps.ComputeReplicates(modelpoints);
			DefaultScalarDataset1d	unsortedDataset	=	new DefaultScalarDataset1d(modelpoints, reps);

			dataset	= ScalarDataset1dOps.sort(unsortedDataset, new XComparator());
			// The monotonicity test runs on the sorted dataset, and its outcome only sets a
			// warning.
			if (!ScalarDataset1dOps.IsMeanOfDatasetMonotonic(dataset))
			{
				warnings	= new int[1];
				warnings[0]	= (int) ErrorWarningCodes.ResponsesAreNonmonotonic;
			}
			// Returns null even when the warning was set, since warnings travel separately through
			// the out parameter.
			return null;		
		}
		/// <summary>
		/// Rejects any parameter whose upper and lower bounds are both active with the upper below
		/// the lower. Equal bounds pass, and an inactive bound is never compared. Only when all
		/// four parameters pass is ABCDConstraints built, copying every flag and value, including
		/// values of inactive bounds.
		/// </summary>
		private int[]			makeConstraints(Logistic4PLParamConstraints comConstraints, out ABCDConstraints constraints)
		{
			constraints				= null;
			ArrayList	list		= new ArrayList();
			if (comConstraints.a.hi.active && comConstraints.a.lo.active && comConstraints.a.hi.value < comConstraints.a.lo.value)
				list.Add(ErrorWarningCodes.ActiveUpperConstraintIsLessThanLowerConstraintForParamA);
			if (comConstraints.b.hi.active && comConstraints.b.lo.active && comConstraints.b.hi.value < comConstraints.b.lo.value)
				list.Add(ErrorWarningCodes.ActiveUpperConstraintIsLessThanLowerConstraintForParamB);
			if (comConstraints.c.hi.active && comConstraints.c.lo.active && comConstraints.c.hi.value < comConstraints.c.lo.value)
				list.Add(ErrorWarningCodes.ActiveUpperConstraintIsLessThanLowerConstraintForParamC);
			if (comConstraints.d.hi.active && comConstraints.d.lo.active && comConstraints.d.hi.value < comConstraints.d.lo.value)
				list.Add(ErrorWarningCodes.ActiveUpperConstraintIsLessThanLowerConstraintForParamD);
			if (list.Count > 0)
				return ListToArrayOfInts(list);

			constraints				=	new ABCDConstraints();

			constraints.a.LoActive	=	comConstraints.a.lo.active;
			constraints.a.Lo		=	comConstraints.a.lo.value;

			constraints.a.HiActive	=	comConstraints.a.hi.active;
			constraints.a.Hi		=	comConstraints.a.hi.value;

			constraints.b.LoActive	=	comConstraints.b.lo.active;
			constraints.b.Lo		=	comConstraints.b.lo.value;

			constraints.b.HiActive	=	comConstraints.b.hi.active;
			constraints.b.Hi		=	comConstraints.b.hi.value;


			constraints.c.LoActive	=	comConstraints.c.lo.active;
			constraints.c.Lo		=	comConstraints.c.lo.value;

			constraints.c.HiActive	=	comConstraints.c.hi.active;
			constraints.c.Hi		=	comConstraints.c.hi.value;

			constraints.d.LoActive	=	comConstraints.d.lo.active;
			constraints.d.Lo		=	comConstraints.d.lo.value;

			constraints.d.HiActive	=	comConstraints.d.hi.active;
			constraints.d.Hi		=	comConstraints.d.hi.value;

			return null;
		}
		/// <summary>
		/// Same rule as the 4PL overload, extended to g.
		/// </summary>
		private int[]			makeConstraints(Logistic5PLParamConstraints comConstraints, out ABCDGConstraints constraints)
		{
			constraints				= null;
			ArrayList	list		= new ArrayList();
			if (comConstraints.a.hi.active && comConstraints.a.lo.active && comConstraints.a.hi.value < comConstraints.a.lo.value)
				list.Add(ErrorWarningCodes.ActiveUpperConstraintIsLessThanLowerConstraintForParamA);
			if (comConstraints.b.hi.active && comConstraints.b.lo.active && comConstraints.b.hi.value < comConstraints.b.lo.value)
				list.Add(ErrorWarningCodes.ActiveUpperConstraintIsLessThanLowerConstraintForParamB);
			if (comConstraints.c.hi.active && comConstraints.c.lo.active && comConstraints.c.hi.value < comConstraints.c.lo.value)
				list.Add(ErrorWarningCodes.ActiveUpperConstraintIsLessThanLowerConstraintForParamC);
			if (comConstraints.d.hi.active && comConstraints.d.lo.active && comConstraints.d.hi.value < comConstraints.d.lo.value)
				list.Add(ErrorWarningCodes.ActiveUpperConstraintIsLessThanLowerConstraintForParamD);
			if (comConstraints.g.hi.active && comConstraints.g.lo.active && comConstraints.g.hi.value < comConstraints.g.lo.value)
				list.Add(ErrorWarningCodes.ActiveUpperConstraintIsLessThanLowerConstraintForParamG);
			if (list.Count > 0)
				return ListToArrayOfInts(list);

			constraints				=	new ABCDGConstraints();

			constraints.a.LoActive	=	comConstraints.a.lo.active;
			constraints.a.Lo		=	comConstraints.a.lo.value;

			constraints.a.HiActive	=	comConstraints.a.hi.active;
			constraints.a.Hi		=	comConstraints.a.hi.value;

			constraints.b.LoActive	=	comConstraints.b.lo.active;
			constraints.b.Lo		=	comConstraints.b.lo.value;

			constraints.b.HiActive	=	comConstraints.b.hi.active;
			constraints.b.Hi		=	comConstraints.b.hi.value;


			constraints.c.LoActive	=	comConstraints.c.lo.active;
			constraints.c.Lo		=	comConstraints.c.lo.value;

			constraints.c.HiActive	=	comConstraints.c.hi.active;
			constraints.c.Hi		=	comConstraints.c.hi.value;

			constraints.d.LoActive	=	comConstraints.d.lo.active;
			constraints.d.Lo		=	comConstraints.d.lo.value;

			constraints.d.HiActive	=	comConstraints.d.hi.active;
			constraints.d.Hi		=	comConstraints.d.hi.value;

			constraints.g.LoActive	=	comConstraints.g.lo.active;
			constraints.g.Lo		=	comConstraints.g.lo.value;

			constraints.g.HiActive	=	comConstraints.g.hi.active;
			constraints.g.Hi		=	comConstraints.g.hi.value;

			return null;
		}
		/// <summary>
		/// Builds an array of the same length holding each datapoint with responseOffset added to
		/// its response. Concentrations stay as given. Example: offset 10 turns a response of 0.5
		/// into 10.5. reapplyOffset subtracts the same offset from a and d after the fit.
		/// </summary>
		private Datapoint[]	undoOffsetInData(Datapoint[] datapoints, VarianceModel varianceModelParams)
		{
			Datapoint[]		undoneArray	= new Datapoint[datapoints.Length];
			for (int i = 0; i < datapoints.Length; i++)
			{
				undoneArray[i]				= datapoints[i];
				undoneArray[i].response		= datapoints[i].response + varianceModelParams.responseOffset;
			}
			return undoneArray;
		}
		/// <summary>
		/// Undoes the data shift only on a and d, the parameters that bound the response range in
		/// the inverse checks; b and c pass through unchanged.
		/// </summary>
		private Logistic4PLCoeffs	reapplyOffset(
					double a,
					double b,
					double c,
					double d,
					VarianceModel varianceModelParams)
		{
			Logistic4PLCoeffs	redoneStruct;

			redoneStruct.a	=	a - varianceModelParams.responseOffset;
			redoneStruct.b	=	b;
			redoneStruct.c	=	c;
			redoneStruct.d	=	d - varianceModelParams.responseOffset;
			return redoneStruct;
		}
		/// <summary>
		/// 5PL variant; g, like b and c, is returned unchanged.
		/// </summary>
		private Logistic5PLCoeffs	reapplyOffset(
			double a,
			double b,
			double c,
			double d,
			double g,
			VarianceModel varianceModelParams)
		{
			Logistic5PLCoeffs	redoneStruct;

			redoneStruct.a	=	a - varianceModelParams.responseOffset;
			redoneStruct.b	=	b;
			redoneStruct.c	=	c;
			redoneStruct.d	=	d - varianceModelParams.responseOffset;
			redoneStruct.g	= g;
			return redoneStruct;
		}
		#region Utility methods
		
		/// <summary>
		/// Casts each element to int. A null or empty list gives null, which this class uses
		/// everywhere to mean no codes.
		/// </summary>
		private	int[] ListToArrayOfInts(ArrayList list)
		{
			if (list == null || list.Count == 0)
				return null;
			int[]	retArray = new int[list.Count];
			for(int i = 0; i < list.Count; i++)
				retArray[i]	= (int) list[i];
			return retArray;
		}

		#endregion
	}
}
