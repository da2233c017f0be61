/// <summary>The batches that device notifications of one kind are grouped into.</summary>
public class LocalNotifBatch
{
	public enum NotifBatchId
	{
		edict_ready,
	}
}
