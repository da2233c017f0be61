/// <summary>
/// Declares a delegate given a map chunk id that can change the caller's visibility flag through a
/// ref bool.
/// </summary>
public delegate void IsMapChunkVisibleHandler(string chunkId, ref bool isVisible);
