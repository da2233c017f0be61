using System;

namespace Wellezo.Payments.IAP
{
	/// <summary>The deprecated coroutine API finished initializing.</summary>
	public class OnReadyEventArgs : EventArgs
	{
	}
}
