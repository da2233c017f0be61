// Stand-in for the maker's service servers (tracking, logging): the servers are not rebuilt. An
// endpoint keeps every batch it receives, by channel, so a test or the start can see what the game
// sent.
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	public class ServiceEndpoint
	{
		readonly Dictionary<string, List<string[]>> _batches = new Dictionary<string, List<string[]>>();

		public void Send(string channel, string[] batch)
		{
			List<string[]> batches;
			if (!_batches.TryGetValue(channel, out batches)) _batches[channel] = batches = new List<string[]>();
			batches.Add(batch.ToArray());
		}

		/// <summary>The batches received on the channel, oldest first.</summary>
		public IList<string[]> Batches(string channel)
		{
			List<string[]> batches;
			return _batches.TryGetValue(channel, out batches) ? batches.ToArray() : new string[0][];
		}

		/// <summary>Every item received on the channel, in order.</summary>
		public IList<string> Received(string channel) { return Batches(channel).SelectMany(b => b).ToList(); }
	}
}
