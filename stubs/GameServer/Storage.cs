// Stand-in for the maker's mobile storage server, which is not rebuilt: it keeps each player's
// blobs by name, in memory. A save replaces a blob; an append adds to its end.
using System.Collections.Generic;

namespace GameServerStandIn
{
	public class Storage
	{
		readonly Dictionary<string, string> _blobs = new Dictionary<string, string>();

		public void Save(string playerId, string name, string contents)
		{
			_blobs[playerId + "/" + name] = contents;
		}

		public void Append(string playerId, string name, string contents)
		{
			_blobs[playerId + "/" + name] = Get(playerId, name) + contents;
		}

		/// <summary>The player's blob of that name, or null when there is none.</summary>
		public string Get(string playerId, string name)
		{
			string contents;
			return _blobs.TryGetValue(playerId + "/" + name, out contents) ? contents : null;
		}
	}
}
