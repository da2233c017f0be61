public static class BlobSaveCollectionsUtil
{
    /// <summary>
    /// Null, the two save collections, strings and numeric primitives and bool are accepted.
    /// </summary>
    public static bool IsSupportedType(object value)
    {
        if (value == null) return true;
        // char counts as primitive in .NET, so it is rejected explicitly.
        if (value is char) return false; // Silly .NET treats this as a primitive
        return value is BlobSaveDictionary || value is BlobSaveList || value is string || value.GetType().IsPrimitive;
    }
}
