/*
 * Wraps Unity's console logging at three severity levels behind one shared switch; the compiler
 * drops every call unless the calling code defines the UNDEFINED symbol.
 */
namespace Legacy.Wellezo.Dravalin
{
	using UnityEngine;
	using System.Runtime.CompilerServices;
	using System.Diagnostics;
	using Debug = UnityEngine.Debug;

	public static class WellezoDebug
	{
		/// <summary>
		/// Checked on each call, so setting it false silences all three methods at run time.
		/// </summary>
		public static bool showDebugMessages = true;
		
		[Conditional( "UNDEFINED" )]
		public static void Log( string message )
		{
			if( showDebugMessages )
				Debug.Log( message );
		}

		
		[Conditional( "UNDEFINED" )]
		public static void LogWarning( string message )
		{
			if( showDebugMessages )
				Debug.LogWarning( message );
		}

		
		[Conditional( "UNDEFINED" )]
		public static void LogError( string message )
		{
			if( showDebugMessages )
				Debug.LogError( message );
		}
	}
}
