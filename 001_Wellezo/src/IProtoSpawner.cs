/// <summary>
/// Exposes one read-write string holding the spawn name.
/// </summary>
public interface IProtoSpawner {
	string spawnName { get; set; }
}
