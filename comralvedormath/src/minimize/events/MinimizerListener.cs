namespace com.ralvedor.math.minimize.events
{
	/// <summary>
	/// An interface representing all classes that can catch <code>MinimzerEvent</code>s.
	/// </summary>
	public interface MinimizerListener
	{
		/// <summary>
		/// A method that will be called by calls to 
		/// <code>MinimizerEventSource.fireMinimzerEvent()</code> for all registered listeners whenever an
		/// appropriate event occurs.  A listener may unregister itself (using 
		/// <code>MinimizerEventSource.removeMimizerListener()</code>, which may be important if it only wants
		/// to receive a certain number of messages. 
		/// </summary>
		/// <param name="e"> The minimzer event. </param>
		void minimizerEventOccurred(MinimizerEvent e);
	}

}
