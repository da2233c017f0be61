/// <summary>
/// Defines a read-only identifier string for an object taking part in blob saving.
/// </summary>
public interface IUserBlobCallbacksUniqueIdentifier 
{
    string UniqueIdentifier { get; }
} 
