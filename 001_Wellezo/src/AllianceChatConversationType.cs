	/// <summary>
	/// Kinds of alliance conversation; Invalid is -1, and NUM_TYPES (2) counts Chat and Notif.
	/// </summary>
	public enum AllianceChatConversationType
	{
		Invalid = -1,
		Chat,
		Notif,
		
		NUM_TYPES
	}
