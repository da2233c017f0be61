/*
 * Event data that holds the created Bond, set once at construction.
 */
using System;

namespace Wellezo.Dravalin.Services.Graph
{
	public class BondCreatedEventArgs : EventArgs
	{
		public readonly Bond Bond;
		
		public BondCreatedEventArgs (Bond bond)
		{
			Bond = bond;
		}
	}
}
