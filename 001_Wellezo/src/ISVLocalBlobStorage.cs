/*
 * Defines local blob storage holding text and compressed contents, with new and valid checks,
 * restore, deletion and a restore callback.
 */
using System;

public interface ISVLocalBlobStorage
{
    Action<string, string> OnLocalBackupRestored{ get; set; }
    string Contents { get; set; }
    byte[] CompressedContents { get; set; }
    bool IsNew();
    bool IsValid();
    bool Restore();
    void DeleteBlobFromLocalStorage();
}
