namespace Legacy.Wellezo.Dravalin.ZLocalization
{
	/// <summary>
	/// A localized text that is looked up when it is shown, so it follows the current locale; its
	/// ToString is that text. It can stand as a replacement value in another text.
	/// </summary>
	public interface ILocalizerToken
	{
		string Localize();
	}
}
