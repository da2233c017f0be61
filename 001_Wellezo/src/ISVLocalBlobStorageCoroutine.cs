/*
 * Extends local blob storage with write and read steps returned as enumerables for coroutine-style
 * iteration.
 */
using System.Collections.Generic;

public interface ISVLocalBlobStorageCoroutine : ISVLocalBlobStorage
{
    IEnumerable<object> WriteContentsToLocalStorageCoroutine(bool doCopy);
    IEnumerable<object> ReadContentsFromLocalStorageCoroutine(bool decompress);
}
