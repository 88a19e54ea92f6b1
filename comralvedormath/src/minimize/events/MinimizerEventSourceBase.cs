namespace com.ralvedor.math.minimize.events
{
	/// <summary>
	/// The listener table is a hashtable keyed on the listener.
	/// </summary>
	public class MinimizerEventSourceBase:MinimizerEventSource
	{
		protected internal System.Collections.IDictionary listenerSet = new System.Collections.Hashtable();
		protected internal bool eventsEnabled = true;
		
		public MinimizerEventSourceBase()
		{
		}

        public virtual void addMinimizerListener(MinimizerListener minimizerListener)
        {
            // Hashtable.Add throws if the same listener is registered twice.
            listenerSet.Add(minimizerListener, minimizerListener);
        }

		/// <summary>
		/// Does nothing while events are disabled. Events go to a copy of the listeners taken at the
		/// start, so a listener may add or remove listeners during dispatch.
		/// </summary>
		public virtual void  fireMinimizerEvent(MinimizerEvent minimizerEvent)
		{
            if (isEventsEnabled())
            {
                foreach (MinimizerListener l in new System.Collections.ArrayList(listenerSet.Keys))
                {
                    if (l != null)
                    {
                        l.minimizerEventOccurred(minimizerEvent);
                    }
                }
            }
		}
		
		public virtual bool isEventsEnabled()
		{
			return eventsEnabled;
		}
		
		public virtual void  removeMinimizerListener(MinimizerListener minimizerListener)
		{
			listenerSet.Remove(minimizerListener);
		}
		
		public virtual void  setEventsEnabled(bool newEventsEnabled)
		{
			eventsEnabled = newEventsEnabled;
		}
	}
}
