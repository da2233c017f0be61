using System.IO;
/// <summary>
/// A utility class to help with additional queries of existing Unity assets.
/// This class helps us find out if an asset is part of an event bundle, and if so, what the deprecation
/// status of that event bundle is.
/// </summary>
public class EventScopeModel
{
	/// <summary>
	/// The folder name of the scope, taken from the last segment of the path.
	/// </summary>
	public string name;
	public string path;
	public bool selected = false;
	public DeprecateScopeState2 state = DeprecateScopeState2.Unknown;

	public EventScopeModel(string path)
	{
		this.path = path;
		name = Path.GetFileName(path);

		UpdateState();
	}

	/// <summary>
	/// Derives the state from markers in the .bundleroot file. "Obsolete" takes priority over
	/// everything else. "DependsOn" needs a second marker as well, and without one the state is
	/// left unchanged.
	/// </summary>
	public void UpdateState()
	{
		// Are we deleted?
		var metafile = path + "/.bundleroot";

		if (File.Exists(metafile))
		{
			string fileContents = File.ReadAllText(metafile);

			if(fileContents.Contains("Obsolete"))
			{
				state = DeprecateScopeState2.Deleted;
			}
			else if(fileContents.Contains("DependsOn"))
			{
				// Downloadable is checked before Baseline, so a file that has both markers counts
				// as Live.
				if(fileContents.Contains("Downloadable"))
				{
					state = DeprecateScopeState2.Live;
				}
				else if(fileContents.Contains("Baseline"))
				{
					state = DeprecateScopeState2.Stripped;
				}
			}
		}
	}
}
