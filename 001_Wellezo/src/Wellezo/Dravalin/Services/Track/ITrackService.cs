using System;

namespace Wellezo.Dravalin.Services.Track
{
	/// <summary>Takes the game's tracking calls for the tracking service.</summary>
	public interface ITrackService : IDisposable
	{
		void Track(ITrackCall call);
	}
}
