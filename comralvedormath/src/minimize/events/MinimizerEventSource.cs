namespace com.ralvedor.math.minimize.events
{
	/// <summary>
	/// An interface for anything that can report minimizer events.  The largest user would be
	/// <code>MinimumBracketer1d</code> and any classes that implement <code>Minimizer1d</code>.  It allows
	/// you to enable/disable events with <code>MinimizerEventSource.setEventsEnabled()</code>, and to
	/// add and remove <code>MinimizerListener</code>s with <code>MinimizerEventSource.add/removeMinimizerListener()</code>.
	/// </summary>
	public interface MinimizerEventSource
	{
 
		/// <summary>
		/// Listeners are notified only while isEventsEnabled is true.
		/// </summary>
		void addMinimizerListener(MinimizerListener minimizerListener);

		bool isEventsEnabled();

		/// <summary>
		/// A listener may call this from inside its own callback to unsubscribe, so implementations
		/// must tolerate the list changing while events are being delivered.
		/// </summary>
		void removeMinimizerListener(MinimizerListener minimizerListener);

		/// <summary>
		/// Disabling events suppresses delivery in fireMinimizerEvent but keeps the registered
		/// listeners.
		/// </summary>
		void setEventsEnabled(bool enableEvents);

		/// <summary>
		/// Implementations of <code>MinimizerEventSource</code> should call
		/// this method with a <code>MinimizerEvent</code> instance whenever a
		/// sufficient event occurrs.  This method will pay attention to
		/// <code>isEventsEnabled()</code>.  If <code>isEventsEnabled()</code> 
		/// is false, it will not call any <code>MinimizerListener</code>s 
		/// registered with it.
		/// </summary>
		/// <param name="minimizerEvent"> The event. </param>
		void fireMinimizerEvent(MinimizerEvent minimizerEvent);
	}
}
