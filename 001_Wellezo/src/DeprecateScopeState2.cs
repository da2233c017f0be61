public enum DeprecateScopeState2
{
    /// <summary>
    /// Unknown is -1, so default(DeprecateScopeState2) is Live, not Unknown.
    /// </summary>
    Unknown = -1,
    Live = 0,                 // Fully live
    Stripped = 1,             // Dummied, cleared out and placeholders for future version
    Deleted = 2               // Deleted completely
}
