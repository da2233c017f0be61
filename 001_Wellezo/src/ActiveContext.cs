using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Helper class to cache off the set of active events for the sake of validation.
/// We do not need to run validation on all events everytime we build. Only the events
/// that will actually make it into the released build need to be validated (i.e.: the most
/// recent live event, the one on the CDN at the time of the release).
/// </summary>
public class ActiveContext
{
	/// <summary>
	/// The constructor is public, but the validation code reaches the shared instance through
	/// Singleton.
	/// </summary>
	public ActiveContext()
	{ }

	/// <summary>
	/// The instance is created lazily and without locking, so it is meant for single-threaded
	/// editor use.
	/// </summary>
	public static ActiveContext Singleton
	{
		get
		{
			if (instance == null)
				instance = new ActiveContext();

			return instance;
		}
	}

	public static bool IsInitialized
	{
		get 
		{ 
			return !(instance == null);
		}
	}

	/* PRIVATE MEMBERS AND FUNCTIONS */
	private static ActiveContext instance = null;
	private List<EventScopeModel> _scopes = new List<EventScopeModel>();

	/// <summary>
	/// Search the file system for the live events and generate metadata to describe them.
	/// </summary>
	private void GenerateScopes()
	{
		// Clearing first keeps repeated calls from adding duplicate scopes.
		_scopes.Clear();

		var path = Application.dataPath + "/DownloadableContent";
		string[] dirs = null;

		// If the DownloadableContent folder does not exist, Directory.GetDirectories throws here.
		dirs = Directory.GetDirectories (path);

		if (dirs != null)
		{
			foreach (var dir in dirs)
			{
				_scopes.Add(new EventScopeModel(dir));
			}
		}
		
		// Sort them in order of most recent.
		_scopes.Reverse();
	}

	/* PUBLIC MEMBERS AND FUNCTIONS */

	/// <summary>
	/// Are we in a configuration where we want to validate this asset?
	/// </summary>
	/// <param name="context">Context.</param>
	public bool IsInEventScopeWeWantToCheck(DataValidationContext context)
	{
		// We perform no scope checking in day-to-day mode
		if (context.ProtoIdScopeName == "Event000")
			return true;

		if (_scopes.Count == 0)
			GenerateScopes();

		// Only the newest scope that is neither deleted nor stripped counts as in scope.
		return IsInMostRecentActiveContext(context);
	}

	/// <summary>
	/// Determines whether the given location is in scope.
	/// </summary>
	/// <returns><c>true</c> if is in most recent active context the specified context; otherwise, <c>false</c>.</returns>
	/// <param name="context">Context.</param>
	public bool IsInMostRecentActiveContext(DataValidationContext context)
	{
		if (_scopes == null)
			return false;
		
		foreach (var scope in _scopes)
		{
			// Skipped scopes fall through to the next one, so the first usable scope in order
			// settles the answer.
			if (scope.state == DeprecateScopeState2.Deleted || scope.state == DeprecateScopeState2.Stripped)
				continue;
			
			return (scope.name == context.ProtoIdScopeName);
		}

		return false;
	}
}
