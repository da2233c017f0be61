// Stand-in for the Facebook SDK for Unity's plug-in settings (namespace Facebook.Unity.Settings):
// which of the configured apps the SDK signs in to.
namespace Facebook.Unity.Settings
{
	public static class FacebookSettings
	{
		public static int SelectedAppIndex { get; set; }
	}
}
