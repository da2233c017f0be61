/// <summary>
/// Defines a blob callback that supplies a legacy key string.
/// </summary>
public interface IUserBlobCallbackWithLegacyData
{
    string GetLegacyKey();
}
