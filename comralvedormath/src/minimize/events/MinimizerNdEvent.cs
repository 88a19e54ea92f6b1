/*
 * Carries key-to-object data for the events of a multi-dimensional minimizer and renders that data
 * as text. Producers chain add calls to fill the table. ToString writes the event's type name,
 * then one entry per key: arrays and jagged arrays of doubles go through VectorArrayOps, and any
 * other value goes through its own ToString. The Dsm classes below add no data and form a type
 * hierarchy, so listeners tell DsmEventDsIteration, DsmEventLineMinBefore and the other leaves
 * apart by type alone.
 */
using System;
using VectorArrayOps = com.ralvedor.math.util.VectorArrayOps;
namespace com.ralvedor.math.minimize.events
{
	
	public class MinimizerNdEvent:MinimizerEvent
	{
		/// <summary>
		/// A Hashtable keeps no insertion order, so ToString may list the entries in any order.
		/// </summary>
		private System.Collections.Hashtable data = new System.Collections.Hashtable();
		
		public MinimizerNdEvent()
		{
		}
		
		
		/// <summary> Convenience method that stores o under key in the event data.
		/// It also returns this, so you can call multiple add()'s in a row.
		/// </summary>
		/// <param name="key">string key to store o under.
		/// </param>
		/// <param name="o">any object.
		/// </param>
		/// <returns> this
		/// 
		/// </returns>
		public virtual MinimizerNdEvent add(System.String key, System.Object o)
		{
			// Indexer assignment replaces any earlier value stored under the same key instead of
			// throwing, so a repeated key keeps only the last object.
			data[key] = o;
			return this;
		}
		
		public override System.String ToString()
		{
            System.String s = this.GetType().FullName + " occurred.\n";
            // Keys are always strings because add is the only method that writes to the table,
            // which is what makes this cast hold.
            foreach (System.String key in data.Keys)
            {
                System.Object o = data[key];
                // The jagged check comes before the flat one; a double[][] is not a double[], so
                // each shape gets its own layout, with one row per line under an opening
                // parenthesis.
                if (o is double[][])
                {
                    s += "(" + key + ":\n";
                    foreach (double[] p in (double[][])o)
                        s += VectorArrayOps.ToString(p) + "\n";
                }
                else if (o is double[])
                {
                    double[] p = (double[])o;
                    // A flat array stays on one line, like a scalar entry, with the key and the
                    // value inside parentheses.
                    s += "(" + key + ", " + VectorArrayOps.ToString(p) + ")\n";
                }
                else
                    s += "(" + key + ", " + data[key] + ")\n";
            }
			return s;
		}
	}
    //**************************************************************
    //
    // DsmEvent
    //
    //**************************************************************

    public class DsmEvent : MinimizerNdEvent
    {
        /// <summary>
        /// Root of the Dsm event types; it and every subclass below rely on the inherited table and
        /// string form.
        /// </summary>
        public DsmEvent()
        {
        }
    }

    //**************************************************************
    //
    // DsmEventDs
    //
    //**************************************************************

    public class DsmEventDs : DsmEvent
    {
        public DsmEventDs()
        {
        }
    }

    //**************************************************************
    //
    // DsmEventDsDirectionUpdate
    //
    //**************************************************************

    public class DsmEventDsDirectionUpdate : DsmEventDs
    {
        public DsmEventDsDirectionUpdate()
        {
        }
    }

    //**************************************************************
    //
    // DsmEventDsFinished
    //
    //**************************************************************

    public class DsmEventDsFinished : DsmEventDs
    {
        public DsmEventDsFinished()
        {
        }
    }

    //**************************************************************
    //
    // DsmEventDsInitialized
    //
    //**************************************************************

    public class DsmEventDsInitialized : DsmEventDs
    {
        public DsmEventDsInitialized()
        {
        }
    }

    //**************************************************************
    //
    // DsmEventDsIteration
    //
    //**************************************************************

    public class DsmEventDsIteration : DsmEventDs
    {
        public DsmEventDsIteration()
        {
        }
    }

    //**************************************************************
    //
    // DsmEventLineMin
    //
    //**************************************************************

    public class DsmEventLineMin : DsmEvent
    {
        public DsmEventLineMin()
        {
        }
    }

    //**************************************************************
    //
    // DsmEventLineMinAfter
    //
    //**************************************************************

    public class DsmEventLineMinAfter : DsmEventLineMin
    {
        public DsmEventLineMinAfter()
        {
        }
    }

    //**************************************************************
    //
    // DsmEventLineMinBefore
    //
    //**************************************************************

    public class DsmEventLineMinBefore : DsmEventLineMin
    {
        public DsmEventLineMinBefore()
        {
        }
    }

    //**************************************************************
    //
    // DsmEventLineMinDuring
    //
    //**************************************************************

    public class DsmEventLineMinDuring : DsmEventLineMin
    {
        public DsmEventLineMinDuring()
        {
        }
    }
}
