using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Wellezo.Dravalin.Services.Common;

namespace Wellezo.Dravalin.Services.Track
{
	/// <summary>
	/// Keeps the tracking calls not yet sent in a file of the device's storage, one call a line
	/// (its type, a tab, its serialized data), so that calls survive a restart. Init reads back the
	/// calls of the last session and raises OnJobLoaded and OnTrackCallsLoaded for each. A batch
	/// holds the calls stored before it began; ending it forgets them.
	/// </summary>
	public class TrackCallStorage : IBatchedTrackStorage
	{
		private readonly string _path;
		private readonly IJobSerializer<ITrackCall> _serializer;
		private readonly List<KeyValuePair<int, ITrackCall>> _calls = new List<KeyValuePair<int, ITrackCall>>();
		private int _nextBatch = 1;

		public TrackCallStorage(string fileName, IJobSerializer<ITrackCall> serializer)
		{
			_path = Path.Combine(Application.persistentDataPath, fileName);
			_serializer = serializer;
		}

		public event EventHandler<JobEventArgs<ITrackCall>> OnJobLoaded;

		public event EventHandler<TrackCallEventArgs> OnTrackCallsLoaded;

		public bool IsDisposed { get; private set; }

		public int Count { get { return _calls.Count; } }

		public void Init()
		{
			if (!File.Exists(_path))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(_path))
			{
				int tab = line.IndexOf('\t');
				if (tab < 0)
				{
					continue;
				}
				ITrackCall call = _serializer.Deserialize(line.Substring(tab + 1), line.Substring(0, tab));
				if (call == null)
				{
					continue;
				}
				_calls.Add(new KeyValuePair<int, ITrackCall>(0, call));
				OnJobLoaded?.Invoke(this, new JobEventArgs<ITrackCall>(call));
				OnTrackCallsLoaded?.Invoke(this, new TrackCallEventArgs(call));
			}
		}

		public void Store(ITrackCall job)
		{
			_calls.Add(new KeyValuePair<int, ITrackCall>(0, job));
			Save();
		}

		/// <summary>Gives the calls not in a batch yet to a new batch, and its id.</summary>
		public int BeginBatch()
		{
			int batch = _nextBatch++;
			for (int i = 0; i < _calls.Count; i++)
			{
				if (_calls[i].Key == 0)
				{
					_calls[i] = new KeyValuePair<int, ITrackCall>(batch, _calls[i].Value);
				}
			}
			return batch;
		}

		public IList<ITrackCall> Batch(int batchId)
		{
			return _calls.Where(c => c.Key == batchId).Select(c => c.Value).ToList();
		}

		public void EndBatch(int batchId)
		{
			_calls.RemoveAll(c => c.Key == batchId);
			Save();
		}

		private void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(_path));
			File.WriteAllLines(_path, _calls.Select(c => c.Value.TrackType + "\t" + _serializer.Serialize(c.Value)));
		}

		public void Dispose()
		{
			IsDisposed = true;
		}
	}
}
