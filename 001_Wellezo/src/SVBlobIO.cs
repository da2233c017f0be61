using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;

/// <summary>
/// A save blob in a file of the device's persistent storage, written gzip-compressed. With
/// keepBackup, each write first keeps the previous file as "&lt;name&gt;.bak", which Restore brings
/// back.
/// </summary>
public class SVBlobIO : ISVLocalBlobStorageImmediate, ISVLocalBlobStorageCoroutine
{
	private readonly string _path;
	private readonly bool _keepBackup;

	public SVBlobIO(string fileName, bool keepBackup)
	{
		_path = Path.Combine(Application.persistentDataPath, fileName);
		_keepBackup = keepBackup;
	}

	public string FilePath { get { return _path; } }

	private string BackupPath { get { return _path + ".bak"; } }

	/// <summary>Called with the file's path and the restored contents after Restore.</summary>
	public Action<string, string> OnLocalBackupRestored { get; set; }

	public string Contents { get; set; }

	public byte[] CompressedContents { get; set; }

	public bool IsNew()
	{
		return !File.Exists(_path);
	}

	public bool IsValid()
	{
		if (IsNew())
		{
			return false;
		}
		try
		{
			Decompress(File.ReadAllBytes(_path));
			return true;
		}
		catch (InvalidDataException)
		{
			return false;
		}
	}

	public bool Restore()
	{
		if (!_keepBackup || !File.Exists(BackupPath))
		{
			return false;
		}
		File.Copy(BackupPath, _path, true);
		ReadContentsFromLocalStorageImmediate(true);
		OnLocalBackupRestored?.Invoke(_path, Contents);
		return true;
	}

	public void DeleteBlobFromLocalStorage()
	{
		File.Delete(_path);
		File.Delete(BackupPath);
	}

	/// <summary>
	/// Writes CompressedContents, compressing Contents into it first when it is not set.
	/// </summary>
	public void WriteContentsToLocalStorageImmediate()
	{
		if (CompressedContents == null && Contents != null)
		{
			CompressedContents = Compress(Contents);
		}
		Directory.CreateDirectory(Path.GetDirectoryName(_path));
		if (_keepBackup && File.Exists(_path))
		{
			File.Copy(_path, BackupPath, true);
		}
		File.WriteAllBytes(_path, CompressedContents ?? new byte[0]);
	}

	/// <summary>
	/// Reads the file into CompressedContents and, with decompress, its text into Contents; both
	/// are null when there is no file.
	/// </summary>
	public void ReadContentsFromLocalStorageImmediate(bool decompress)
	{
		CompressedContents = File.Exists(_path) ? File.ReadAllBytes(_path) : null;
		Contents = decompress && CompressedContents != null ? Decompress(CompressedContents) : null;
	}

	/// <summary>
	/// The same write over two frames: the contents are taken (copied, with doCopy) on the first,
	/// and written on the second.
	/// </summary>
	public IEnumerable<object> WriteContentsToLocalStorageCoroutine(bool doCopy)
	{
		string contents = doCopy && Contents != null ? string.Copy(Contents) : Contents;
		byte[] compressed = CompressedContents ?? (contents == null ? null : Compress(contents));
		yield return null;
		CompressedContents = compressed;
		WriteContentsToLocalStorageImmediate();
	}

	public IEnumerable<object> ReadContentsFromLocalStorageCoroutine(bool decompress)
	{
		CompressedContents = File.Exists(_path) ? File.ReadAllBytes(_path) : null;
		yield return null;
		Contents = decompress && CompressedContents != null ? Decompress(CompressedContents) : null;
	}

	private static byte[] Compress(string text)
	{
		using (var output = new MemoryStream())
		{
			using (var gzip = new GZipStream(output, CompressionLevel.Optimal))
			{
				byte[] bytes = Encoding.UTF8.GetBytes(text);
				gzip.Write(bytes, 0, bytes.Length);
			}
			return output.ToArray();
		}
	}

	private static string Decompress(byte[] data)
	{
		using (var input = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
		using (var reader = new StreamReader(input, Encoding.UTF8))
		{
			return reader.ReadToEnd();
		}
	}
}
