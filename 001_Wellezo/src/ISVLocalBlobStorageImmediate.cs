/// <summary>
/// Extends local blob storage with plain void write and read methods; read takes a decompress flag.
/// </summary>
public interface ISVLocalBlobStorageImmediate : ISVLocalBlobStorage
{
    void WriteContentsToLocalStorageImmediate();
    void ReadContentsFromLocalStorageImmediate(bool decompress);
}
