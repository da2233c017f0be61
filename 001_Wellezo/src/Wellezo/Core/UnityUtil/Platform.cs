namespace Wellezo.Core.UnityUtil
{
	// We are matching Wellezo.Core.Platform.Platform.
	public enum Platform
	{
		iOS,
		Android,
		Amazon,
		Windows,
		Web,
		Editor,
		Unknown
	}

}
