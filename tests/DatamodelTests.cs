/*
 * Checks the com.ralvedor.math dataset model. Replicate groups come from equal concentrations and
 * are kept correct through a sort by x. Monotonicity is judged on replicate means. A dataset's
 * text form reads back into a model. The tests also check how interval and ABCDG constraints clip
 * values and how they measure distance outside their bounds.
 */
using System;
using System.IO;
using System.Text;
using com.ralvedor.math.datamodel;
using com.ralvedor.math.datamodel.logistic;
using com.ralvedor.math.util;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Datasets and parameter constraints of com.ralvedor.math.
	/// </summary>
	public class DatamodelTests
	{
		/// <summary>
		/// Replicate groups are computed from the points and passed to the dataset together with
		/// them.
		/// </summary>
		static DefaultScalarDataset1d Dataset(double[] xs, double[] ys)
		{
			ScalarModelpoint1d[] points = new ScalarModelpoint1d[xs.Length];
			for (int i = 0; i < xs.Length; i++)
				points[i] = new DefaultScalarModelpoint1d(i + 1, xs[i], ys[i]);
			return new DefaultScalarDataset1d(points, ScalarDataset1dOps.ComputeReplicates(points));
		}

		/// <summary>
		/// Sorting a copy makes group comparisons ignore member order and leaves the dataset's own
		/// arrays unchanged.
		/// </summary>
		static int[] Sorted(int[] group)
		{
			int[] copy = (int[])group.Clone();
			Array.Sort(copy);
			return copy;
		}

		[Fact]
		public void ReplicatesGroupEqualConcentrationsAndFollowASort()
		{
			// Equal x values group together, so x = 2, 1, 2, 3, 1 gives the groups {0,2}, {1,4}
			// and {3}. Each point's entry is its whole group, and the 3 distinct concentrations
			// give the sample count.
			DefaultScalarDataset1d dataset = Dataset(new double[] { 2, 1, 2, 3, 1 }, new double[] { 20, 10, 21, 30, 11 });
			int[][] replicates = dataset.getReplicates();
			Assert.Equal(new[] { 0, 2 }, Sorted(replicates[0]));
			Assert.Equal(new[] { 1, 4 }, Sorted(replicates[4]));
			Assert.Equal(new[] { 3 }, replicates[3]);
			Assert.Equal(3, dataset.getSampleCount());

			// After the sort, the group indices refer to new positions: x becomes 1, 1, 2, 2, 3,
			// so the groups are {0,1}, {2,3} and {4}.
			ScalarDataset1d sorted = ScalarDataset1dOps.sort(dataset, new XComparator());
			Assert.Equal(new double[] { 1, 1, 2, 2, 3 }, Array.ConvertAll(sorted.getData(), p => p.getX()));
			Assert.Equal(new[] { 0, 1 }, Sorted(sorted.getReplicates()[1]));
			Assert.Equal(new[] { 2, 3 }, Sorted(sorted.getReplicates()[2]));
			Assert.Equal(new[] { 4 }, sorted.getReplicates()[4]);
		}

		[Fact]
		public void MonotonicityIsOfTheReplicateMeans()
		{
			// The means 10.5, 20.5, 30 rise though the single points do not.
			Assert.True(ScalarDataset1dOps.IsMeanOfDatasetMonotonic(Dataset(new double[] { 2, 1, 2, 3, 1 }, new double[] { 20, 10, 21, 30, 11 })));
			// Falling means with a tie, 9, 9, 5, 1, still count as monotonic.
			Assert.True(ScalarDataset1dOps.IsMeanOfDatasetMonotonic(Dataset(new double[] { 1, 2, 3, 4 }, new double[] { 9, 9, 5, 1 })));
			// The means 1, 5 and 2.5 (for x = 3) rise and then fall, so the data is not monotonic.
			Assert.False(ScalarDataset1dOps.IsMeanOfDatasetMonotonic(Dataset(new double[] { 1, 2, 3, 3 }, new double[] { 1, 5, 2, 3 })));
		}

		[Fact]
		public void ADatasetWrittenByDataToStringReadsBack()
		{
			DefaultScalarDataset1d dataset = Dataset(new double[] { 2, 1, 2, 3, 1 }, new double[] { 20.5, 10, 21, 30, 11.25 });
			FourPLModel model = new FourPLModel();
			model.readData(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(dataset.dataToString()))));

			ScalarDataset1d read = model.getData();
			Assert.Equal(dataset.dataToString(), read.dataToString());
			Assert.Equal(5, read.getDataCount());
			for (int i = 0; i < 5; i++)
				Assert.Equal(Sorted(dataset.getReplicates()[i]), Sorted(read.getReplicates()[i]));
			// Five points less the four 4PL parameters gives 1 degree of freedom.
			Assert.Equal(1, model.getDf());
		}

		[Fact]
		public void IntervalConstraintClipsAndMeasuresOnlyAtActiveEnds()
		{
			// The bounds come back ordered: given 5 and 1, Lo is 1. Distances are measured to the
			// nearer active end: -3 is 4 below it, and 8 is 3 above 5.
			IntervalConstraint both = new IntervalConstraint(true, true, 5, 1);
			Assert.Equal(1, both.Lo);
			Assert.Equal(1, both.Clip(-3));
			Assert.Equal(5, both.Clip(8));
			Assert.Equal(2, both.Clip(2));
			Assert.Equal(4, both.DistanceTo(-3));
			Assert.Equal(3, both.DistanceTo(8));
			Assert.Equal(0, both.DistanceTo(2));

			// With the upper end inactive, 8 is neither clipped nor counted as outside.
			IntervalConstraint loOnly = new IntervalConstraint(true, false, 1, 5);
			Assert.Equal(8, loOnly.Clip(8));
			Assert.Equal(0, loOnly.DistanceTo(8));
			Assert.Equal(1, loOnly.Clip(-3));
			Assert.Equal(4, loOnly.DistanceTo(-3));
		}

		[Fact]
		public void ABCDGConstraintsClipEachParameterAndPenaliseTheSquaredDistances()
		{
			// The default constraints clip a from -2 to 0 and g from 20 to 10, and leave b = -7
			// alone. The penalty adds the squared distances: 2² + 10² = 104.
			ABCDGConstraints constraints = new ABCDGConstraints();
			ABCDG clipped = constraints.ClipTo(new ABCDG(-2, -7, 3, 4, 20));
			Assert.Equal(new double[] { 0, -7, 3, 4, 10 }, clipped.array);
			Assert.Equal(2 * 2 + 10 * 10, constraints.ConstraintFunction(new ABCDG(-2, -7, 3, 4, 20)), 12);
			Assert.Equal(0, constraints.ConstraintFunction(clipped));
		}
	}
}
