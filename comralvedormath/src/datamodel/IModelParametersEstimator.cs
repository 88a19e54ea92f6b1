using System.Collections;

namespace com.ralvedor.math.datamodel
{

	/// <summary>
	/// A model parameter estimator is a means to initialize the model parameter vector and return
	/// it.
	/// </summary>
	public interface IModelParametersEstimator
	{

		/// <summary>
		/// Estimate model parameters and return them in an array of Double objects.
		/// These can then be applied to set the functionToMinimze's parameters.
		/// 
		/// Note that a caller can bypass the use of a IModelParametersEstimator and supply
		/// the parameter estimates directly. 
		/// 
		/// <P> The IModelParametersEstimator interface supports self-documenting the
		/// estimator's required inputs, produced outputs, and the output ordering.
		/// 
		/// @return An ArrayList where the 'nth' element of the array represents the result
		/// value of the 'nth' entry from the <code>getProduces()</code> method. </returns>
		/// <seealso cref= IModelParametersEstimator#getRequires
		///  </seealso>
		/// <seealso cref= IModelParametersEstimator#getProduces </seealso>
		IList Estimate();

		/// <summary>
		/// Get the current model.
		/// </summary>
		/// <returns> The model </returns>
		ScalarModel1d Model {get;set;}


		/// <summary>
		/// Get an IList of named inputs.  These are the inputs to the next call
		/// of estimate(). This method is used for documenting what the model parameters 
		/// estimator requires in order to do its job.
		/// 
		/// The inputs will be assigned to variables that can then
		/// be used to calculate the model.
		/// 
		/// A null result value (e.g. from add(null) ) indicates that a
		/// designate input value should be skipped.
		/// </summary>
		/// <returns> An IList, or null.
		/// </returns>
		/// <seealso cref= IModelParametersEstimator#getRequires
		///  </seealso>
		/// <seealso cref= IModelParametersEstimator#getProduces </seealso>
		IList Inputs
		{
			// This is the only member with a setter besides Model, so callers supply inputs here
			// before calling Estimate.
			get;
			set;
		}

		/// <summary>
		/// Get an IList of named value retrieval codes.  Given the range of data
		/// models that might be supported, this leaves open opportunities for
		/// independent teams to develop dataset statistic calculators (mean, std
		/// deviation, min, max, etc.), regression model parameter calculators,
		/// etc. that might not even appear in the same jar distrubution. This is
		/// used to self-document what the output parameters 
		/// produced will be for any call to Model.estimate().
		///
		///<P> estimate() returns
		/// an IList; they will be in the same order and of the same type as specified
		/// by the getProduces() call.
		/// A null result value (e.g. from add(null) ) indicates that a
		/// designate input value should be skipped.  See Model.estimate().
		/// </summary>
		/// <returns> An IList, or null.
		/// </returns>
		/// <seealso cref= IModelParametersEstimator#getRequires
		///  </seealso>
		/// <seealso cref= IModelParametersEstimator#getProduces </seealso>
		IList Requires
		{
			// Requires is read-only. A null entry marks an input slot to skip.
			get;
		}

		/// <summary>
		/// Get an IList of named value retrieval codes.  Given the range of data
		/// models that might be supported, this leaves open opportunities for
		/// independent teams to develop dataset statistic calculators (mean, std
		/// deviation, min, max, etc.), regression model parameter calculators,
		/// etc. that might not even appear in the same jar distrubution. This is
		/// used to self-document what the output parameters 
		/// produced will be for any call to Model.estimate().
		///
		///<P> estimate() returns
		/// an IList; they will be in the same order and of the same type as specified
		/// by the getProduces() call.
		/// A null result value (e.g. from add(null) ) indicates that a
		/// designate input value should be skipped.  See Model.estimate().
		/// </summary>
		/// <returns> A List, or null.
		/// </returns>
		/// <seealso cref= IModelParametersEstimator#getRequires
		///  </seealso>
		/// <seealso cref= IModelParametersEstimator#getProduces </seealso>
		IList Produces
		{
			// Estimate returns results positioned to match this list, with the nth result
			// belonging to the nth entry. A null entry marks a skipped slot.
			get;
		}
	}
}
