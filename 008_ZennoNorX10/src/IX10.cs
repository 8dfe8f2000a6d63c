namespace ZennoNor.X10
{
	public interface IX10
	{
		SendX10Result	SendX10(X10Message message);

		void			RegisterNotificationSink(IX10Notify sink);
		/// <summary>
		/// Registers a sink that is told only about messages matching addressFilter.
		/// </summary>
		void			RegisterNotificationSink(X10Address addressFilter, IX10Notify sink);
		void			UnregisterNotificationSink(IX10Notify sink);
	}

	/// <summary>
	/// Interface that is used to relay X10 messages to subscribers.
	/// </summary>
	public interface IX10Notify
	{
		/// <summary>
		/// Called once for each message relayed to this subscriber.
		/// </summary>
		void	OnX10Message(X10Message message);
	}
}
