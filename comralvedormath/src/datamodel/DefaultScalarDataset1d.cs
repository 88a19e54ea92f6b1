/*
 * Holds an array of weighted points and a replicate table that groups points measured at the same
 * sample. Clone builds a deep copy, and the grouping methods walk the table to count groups or
 * return them. readData fills both arrays from text in the same "weight x y" line format that
 * dataToString writes. Data and replicates are set separately, so the grouping methods expect both
 * to be present and consistent with each other.
 */
using System;

namespace com.ralvedor.math.datamodel
{
	/// <summary>
	/// This class implements a ScalarDataset1d.  It is mutable.
	/// </summary>
	public class DefaultScalarDataset1d : ScalarDataset1d
	{
		/// <summary>
		/// Points are kept in input order. replicates[i] lists the indices into this array of the
		/// points grouped with point i, so the table needs one row per point.
		/// </summary>
		private ScalarModelpoint1d[] data = null;
		private int[][] replicates = null;
		
		/// <summary>
		/// Construct an uninitialized dataset.
		/// </summary>
		public DefaultScalarDataset1d() : base() {
		}
		
		/// <summary>
		/// Construct a dataset from the given data.
		/// </summary>
		public DefaultScalarDataset1d(ScalarModelpoint1d[] data, int[][] replicates) : base() {
			setData(data);
			setReplicates(replicates);
		}
		
		/// <summary>
		/// Returns a deep copy of this dataset.
		/// </summary>
		public virtual System.Object Clone() {
			ScalarModelpoint1d[] newPoints = new ScalarModelpoint1d[getData().Length];
			for(int i = 0; i < getData().Length; i++)
				newPoints[i] = (ScalarModelpoint1d) getData()[i].Clone();
			// Each row is copied into a new array after the outer Clone, so the copy shares no
			// replicate rows with this dataset.
			int[][] newReplicates = (int[][]) getReplicates().Clone();
			for (int i = 0; i < newReplicates.Length; i++) {
				newReplicates[i] = new int[getReplicates()[i].Length];
				getReplicates()[i].CopyTo(newReplicates[i], 0);
			}
			return new DefaultScalarDataset1d(newPoints, newReplicates);
		}
		
		/// <summary>
		/// Writes one "weight x y" line per point, which is the format readData parses.
		/// </summary>
		public virtual System.String dataToString() {
			System.String result = "";
			ScalarModelpoint1d[] points = getData();
			int length = points.Length;
			for (int i = 0; i < length; i++) {
				result += "" + points[i].getWeight() + " " + points[i].getX() + " " + points[i].getY() + "\n";
			}
			return result;
		}
		
		public virtual ScalarModelpoint1d[] getData() {
			return data;
		}
		
		public virtual ScalarModelpoint1d[][] getDataByReplicate() {
			// The outer array is sized by the group count. For 4 points with replicates
			// {{0,1},{0,1},{2},{3}}, i=0 gives [p0,p1] and marks 0 and 1, i=1 is skipped, and i=2
			// and i=3 each give a single point, which makes 3 groups.
			ScalarModelpoint1d[][] result = new ScalarModelpoint1d[getSampleCount()][];
			ScalarModelpoint1d[] points = getData();
			if (points == null)
				return null;
			int length = points.Length;
			int count = 0;
			int[][] clusters = getReplicates();
			System.Collections.IDictionary found = new System.Collections.Hashtable();
			for(int i = 0; i < length; i++) {
				if (found.Contains(i)) {
					continue; // This point has already been grouped with a replicate
				}
				result[count] = new ScalarModelpoint1d[clusters[i].Length];
				int[] currentCluster = clusters[i];
				for(int j = 0; j < currentCluster.Length; j++) {
					// Hashtable.Add throws on a key that is already present, so an index may
					// appear in only one unvisited group.
					found.Add(currentCluster[j], currentCluster[j]);
					result[count][j] = points[currentCluster[j]];
				}
				count++;
			}
			return result;
		}
		
		public virtual int getDataCount() {
			if (getData() == null)
				return 0;
			else
				return getData().Length;
		}
		
		public virtual int[][] getReplicates() {
			return replicates;
		}
		
		public virtual int getSampleCount() {
			if (getData() == null)
				return 0;
			else {
				int length = getData().Length;
				int count = 0;
				int[][] clusters = getReplicates();
				// With zero or one point, the replicate table is not read.
				if (length <= 1)
					return length;
				
				System.Collections.IDictionary found = new System.Collections.Hashtable(getData().Length);
				for(int i = 0; i < length; i++) {
					if (found.Contains(i)) {
						continue; // This point has already been grouped with a replicate
					}
					count++;
					int[] currentCluster = clusters[i];
					for(int j = 0; j < currentCluster.Length; j++) found.Add(currentCluster[j], currentCluster[j]);
				}
				return count;
			}
		}
		
		public virtual void setData(ScalarModelpoint1d[] data) {
			this.data = data;
		}

		public virtual void setReplicates(int[][] replicates) {
			this.replicates = replicates;
		}
		
		/// <summary>
		/// Reads one "weight x y" line per point, as dataToString writes them, until the reader ends.
		/// </summary>
		public void readData(System.IO.StreamReader reader) {
			System.Collections.ArrayList points = new System.Collections.ArrayList();
			string line;
			while ((line = reader.ReadLine()) != null) {
				// Fields are split on single spaces and parsed with double.Parse, which follows
				// the current culture. A line with fewer than three fields throws.
				string[] fields = line.Split(' ');
				points.Add(new DefaultScalarModelpoint1d(double.Parse(fields[0]), double.Parse(fields[1]), double.Parse(fields[2])));
			}
			ScalarModelpoint1d[] newData = (ScalarModelpoint1d[]) points.ToArray(typeof(ScalarModelpoint1d));
			setData(newData);
			// Replicates are recomputed from the new points and replace any earlier grouping.
			setReplicates(ScalarDataset1dOps.ComputeReplicates(newData));
		}
	}
}
