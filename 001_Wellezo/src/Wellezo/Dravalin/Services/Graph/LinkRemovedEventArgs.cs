/*
 * Event data that carries the IncomingLink reported as removed, set once in the constructor.
 */
using System;

namespace Wellezo.Dravalin.Services.Graph
{
	public class LinkRemovedEventArgs : EventArgs
	{
		public readonly IncomingLink Link;
		
		public LinkRemovedEventArgs (IncomingLink link)
		{
			this.Link = link;
		}
	}
}
