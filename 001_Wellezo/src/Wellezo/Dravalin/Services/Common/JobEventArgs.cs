/*
 * Wraps one job of any type as event data, fixed once constructed.
 */
using System;
namespace Wellezo.Dravalin.Services.Common
{
	public class JobEventArgs<TJob> : EventArgs
	{
		public JobEventArgs(TJob job)
		{
			this.Job = job;
		}

		public TJob Job { get; private set; }
	}
}
