/*
 * Abstract base for a one-dimensional scalar model that holds a dataset, a parameterized model
 * function and an array of residuals. Data arrives through readData or setData and the function
 * through setModelFunction. updateErrorVec then fills the residuals from both, and subclasses
 * supply the minimizable and the starting point.
 */
using System.IO;
using com.ralvedor.math.function;
using com.ralvedor.math.datamodel;

namespace com.ralvedor.math.datamodel
{
	public abstract class DefaultScalarModel1d : SingleDatasetScalarModel1d, ScalarModel1d, IConstrainer
	{
		private ScalarDataset1d                   data          = null;
		private double[]                           errorVec      = null;
		private ScalarParameterized1d              modelFunction = null;

		public DefaultScalarModel1d() : base()
		{
		}

		public virtual string dataToString()
		{
			return getData().dataToString();
		}

		public virtual ScalarDataset1d getData()
		{
			return data;
		}

		public virtual int getDf()
		{
			// Degrees of freedom are data points minus the minimizable's parameter count, so 12
			// points and 4 descriptors give 8. Nothing stops the result from going negative.
			int df = getData().getDataCount() - getMinimizable().getParameterDescs().Length;
			return df;
		}

		public abstract double   [] getInitialParameterEstimates();

		public abstract MinimizableNd getMinimizable();

		public virtual double[] Constrain(double[] parameters)
		{
			return parameters;
		}

		protected internal virtual double[] getErrorVec()
		{
			return errorVec;
		}

		public virtual ScalarParameterized1d getModelFunction()
		{
			return modelFunction;
		}

		public virtual void readData(StreamReader reader)
		{
			// The new dataset is only swapped in after readData returns, so an exception while
			// reading leaves the previous data in place.
			ScalarDataset1d data = new DefaultScalarDataset1d();
			data.readData(reader);
			setData(data);
		}

		public virtual void setData(ScalarDataset1d newData)
		{
			this.data = newData;
		}

		protected internal virtual void setErrorVec(double[] newErrorVec)
		{
			this.errorVec = newErrorVec;
		}

		public virtual void setModelFunction(ScalarParameterized1d newModelFunction)
		{
			modelFunction = newModelFunction;
		}

		public virtual void updateErrorVec()
		{
			ScalarModelpoint1d    [] data     = getData().getData();
			ScalarParameterized1d function     = getModelFunction();

			// The array is reused when the point count matches and reallocated otherwise, so a
			// reference from getErrorVec may be overwritten in place.
			if (errorVec == null                || errorVec.Length != data.Length)
				errorVec = new double[data.Length];

			for (int i = 0; i < data.Length; i++)
				errorVec[i] = data[i].getY() - function.f(data[i].getX());
		}
	}
}
