namespace com.ralvedor.math.util
{
	/// <summary>
	/// This class provides static operations for arrays of <code>double</code>s which will
	/// be interpreted as mathematical vectors. This largely cloned the VectorOps 
	/// functionality. Note that only the Euclidean inner product and corresponding 
	/// norm are supported. This is the "two" norm.
	/// <para>
	/// Unless otherwise specified, all vectors passed in will have the same length.
	/// Vectors are considered a "column."  
	/// </para>
	/// </summary>
	public class VectorArrayOps
	{
		/// <summary>
		/// Vector addition; return the sum of the variables, <I>va</I> + <I>vb,</I>
		/// allocated as a new <code>double[]</code>.
		/// </summary>
		/// <param name="va"> A mathematical vector </param>
		/// <param name="vb"> A mathematical vector </param>
		/// <returns> The sum of <code>va</code> and <code>vb</code> </returns>
		public static double[] add(double[] va, double[] vb)
		{
			// The result length follows va, so vb must be at least as long or an
			// IndexOutOfRangeException is thrown.
			double[] result = new double[va.Length];
			VectorArrayOps.add(result, va, vb);
			return result;
		}

		/// <summary>
		/// Vector addition; add the variables, va + vb, and pack it into <code>result</code>
		/// that will be returned.
		/// </summary>
		/// <param name="result"> An allocated <code>double[]</code>; contents are overwritten.  </param>
		/// <param name="va"> A mathematical vector </param>
		/// <param name="vb"> A mathematical vector </param>
		/// <returns> The same <code>double[]</code> reference passed in for <code>result</code> </returns>
		public static double[] add(double[] result, double[] va, double[] vb)
		{
			// The loop is driven by va.Length. result and vb must be at least that long, and any
			// extra elements of result are left untouched. result may be the same array as va or
			// vb, since each element is read before it is written.
			int count = va.Length;
			for (int i = 0; i < count; i++)
			{
				result[i] = va[i] + vb[i];
			}
			return result;
		}

		/// <summary>
		/// Clone an array
		/// </summary>
		/// <param name="vector"> An array of <code>double</code>s.
		/// </param>
		/// <returns> A clone of the value passed along to this function  </returns>

		public static double[] clone(double[] vector)
		{
			if (vector == null)
			{
				return null;
			}
			double[] tmp = new double[vector.Length];
			// This is a shallow copy into a new array, so later changes to the argument do not
			// reach the copy. A null argument returns null rather than throwing.
			vector.CopyTo(tmp, 0);
			return tmp;
		}

		/// <summary>
		/// Copy one matrix of <code>double</code>s into another. 
		/// </summary>
		/// <param name="src"> The source to copy
		/// </param>
		/// <param name="dst"> The destination to copy to
		/// </param>
		/// <returns> A copy of the source matrix will reside in the destination matrix.
		///  N.B. the destination matrix will be changed by this operator.  </returns>
		 public static double[] copy(double[] src, double[] dst)
		{
			// src decides how many elements are copied. A shorter dst throws, and the tail of a
			// longer dst keeps its old values.
			int count = src.Length;
			for (int i = 0; i < count; i++)
			{
				dst[i] = src[i];
			}
			return dst;
		}

		/// <summary>
		/// Take the dot (inner) product of two vectors and return the value.
		/// </summary>
		/// <param name="va"> A mathematical vector.
		/// </param>
		/// <param name="vb"> A mathematical vector.
		/// </param>
		/// <returns> The dot product of <code>va</code> and <code>vb</code>;
		///         <code>double</code> </returns>
		public static double dot(double[] va, double[] vb)
		{
			double result = 0d;

			// The loop uses va.Length only, so a longer vb has its tail ignored and a shorter vb
			// throws. Empty vectors give 0.
			int count = va.Length; // N.B. provided they are of the same length
			for (int i = 0; i < count; i++)
			{
				result += va[i] * vb[i];
			}
			return result;
		}

		/// <summary>
		/// Fill a matrix with a specified value.
		/// </summary>
		/// <param name="vector"> A matrix. </param>
		/// <param name="value"> The value with which to fill <code>vector</code>
		/// </param>
		/// <returns> <code>vector</code>, with each element changed to <code>value</code>  </returns>
		public static double[] fill(double[] vector, double value)
		{
			int count = vector.Length;
			for (int i = 0; i < count; i++)
			{
				vector[i] = value;
			}
			return vector;
		}

		/// <summary>
		/// Return the Euclidean length of the given mathematical vector.
		/// </summary>
		/// <param name="v"> A mathematical vector. </param>
		/// <returns> The Euclidean norm of the vector
		/// 		 
		/// <code>double</code> </returns>
		public static double length(double[] v)
		{
			// Squares are summed without scaling, so components above about 1e154 overflow to
			// infinity.
			return System.Math.Sqrt(VectorArrayOps.dot(v, v)); //Note the use of dot to define norm.
		}

		/// <summary>
		/// Scalar multiple of a mathematical vector; store the product of the
		/// given scalar and vector, <code>scaleFactor</code> * 
		/// <code>vector</code>, in <code>result</code>.
		/// </summary>
		/// <param name="result"> An allocated <code>double[]</code>; contents are overwritten.
		/// </param>
		/// <param name="vector"> A mathematical vector.
		/// </param>
		/// <param name="scaleFactor"> The scale factor.
		/// </param>
		/// <returns> The same <code>double[]</code> reference passed in for <code>result</code> </returns>
		public static double[] multiply(double[] result, double[] vector, double scaleFactor)
		{
			// Writing into result while reading vector element by element allows in-place scaling
			// when the two are the same array.
			int count = vector.Length;
			for (int i = 0; i < count; i++)
			{
				result[i] = vector[i] * scaleFactor;
			}
			return result;
		}

		public static double[] multiply(double[] vector, double scaleFactor)
		{
			double[] result = new double[vector.Length];
			multiply(result, vector, scaleFactor);
			return result;
		}

		/// <summary>
		/// Normalize the mathematical vector, v. Allocate a new double[] containing
		/// the normalized vector
		/// </summary>
		/// <param name="v"> a vector in the Euclidian norm
		/// </param>
		/// <returns> A new <code>double[]</code>, the same size as <code>v</code>,
		/// normalized with respect to the Euclidean norm. </returns>
		public static double[] normalize(double[] v)
		{
			double[] result = new double[v.Length];
			normalize(result, v);
			return result;
		}

		/// <summary>
		/// Normalize the mathematical vector, v, and put in result.
		/// </summary>
		/// <param name="result"> An allocated double[] of the same size as v.  Contents are 
		/// overwritten.
		/// </param>
		/// <param name="v"> A vector in the Euclidean norm
		/// </param>
		/// <returns> A double[], the same size as v, normalized with respect to the Euclidean
		/// norm. </returns>
		public static double[] normalize(double[] result, double[] v)
		{
			// A zero vector gives a zero length, and dividing by it fills result with NaN. The
			// length is computed once, before the loop, so normalizing in place (result == v)
			// still uses the original norm.
			double denom = VectorArrayOps.length(v);
			for (int i = 0; i < v.Length; i++)
			{
				result[i] = v[i] / denom;
			}
			return result;
		}

		/// <summary>
		/// Subtract one vector from another, allocating a new <code>double[]</code>
		/// of the same size.  Result will be <code>positive</code> - <code>negative</code>.
		/// </summary>
		/// <param name="positive"> </param>
		/// <param name="negative"> </param>
		/// <returns> difference of <code>positive</code> and <code>negative</code> </returns>
		public static double[] subtract(double[] positive, double[] negative)
		{
			double[] result = new double[positive.Length];
			subtract(result, positive, negative);
			return result;
		}

		/// <summary>
		/// Subtract one vector from another, storing in provided array.
		/// Result will be <code>positive</code> - <code>negative</code>.
		/// Result overrides data in it.
		/// </summary>
		/// <param name="result"> Result array; must have been allocated </param>
		/// <param name="positive"> </param>
		/// <param name="negative"> </param>
		/// <returns> difference of <code>positive</code> and <code>negative</code> </returns>
		public static double[] subtract(double[] result, double[] positive, double[] negative)
		{
			// positive sets the length. negative and result must be at least that long.
			for (int i = 0; i < positive.Length; i++)
			{
				result[i] = positive[i] - negative[i];
			}
			return result;
		}


		/// <summary>
		/// This accumulates elements in the array
		/// </summary>
		/// <param name="x">
		/// @return </param>
		public static double sum(double[] x)
		{
			// This is plain left-to-right summation with no compensation. An empty array returns
			// 0.0.
			double sum = 0.0;
			for (int i = 0; i < x.Length; i++)
			{
				sum += x[i];
			}
			return sum;
		}

		/// <summary>
		/// Get a string representation of this
		/// </summary>
		public static string ToString(double[] vec)
		{
			string sresult = "( ";
			string s1 = " )";

			if (vec != null)
			{
				for (int i = 0; i < vec.Length; ++i)
				{
					// Elements use the default double-to-string conversion, which follows the
					// current culture, so the decimal separator may be a comma in some locales.
					sresult += (i == 0 ? "" : ", ") + vec[i];
				}
			}
			else
			{
				// A null vector prints as "( null )" instead of throwing.
				sresult += "null";
			}
			sresult += s1;
			return sresult;
		}
	
		public static double mean(double[] x)
		{			
			// An empty array is rejected here because otherwise it would divide 0 by 0 and return
			// NaN.
			if (x == null || (x.Length < 1))
			{
				throw new System.ArgumentException("Input array is null or is of size zero.");
			}
		
			return sum(x) / x.Length;
		}
	}

}
