/// <summary>
/// Exposes one read-write string naming the prefab to use.
/// </summary>
public interface IProtoPrefab {
	string prefab { get; set; }
}
