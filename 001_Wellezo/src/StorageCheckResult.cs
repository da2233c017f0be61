/// <summary>Whether items fit in the farm's storage, and if not, which storage is short and by how much.</summary>
public class StorageCheckResult
{
	public bool success;

	public FarmStorageType storage;

	/// <summary>How many items more than the storage holds.</summary>
	public int overflow;
}
