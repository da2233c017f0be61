/*
 * Event data that carries the IncomingLink reported as created, set once in the constructor.
 */
using System;

namespace Wellezo.Dravalin.Services.Graph
{
	public class LinkCreatedEventArgs : EventArgs
	{
		public readonly IncomingLink Link;
		
		public LinkCreatedEventArgs (IncomingLink link)
		{
			this.Link = link;
		}
	}
}
