/*
 * Defines progress to save: a main number, a sub-progress number and a details dictionary.
 */
using System.Collections.Generic;

public interface IUserBlobProgressCallbacks
{
    int GetBlobProgressToSave();
    int GetBlobSubProgressToSave();
    Dictionary<string, object> GetBlobProgressDetailsToSave();
}
