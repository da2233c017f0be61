/// <summary>The variants of the themed events' parent experiment (ThemedContentManager.getParentVariant).</summary>
public static class ProtoParentTheme
{
	/// <summary>The control variant: themed prices stay as stored.</summary>
	public const int ORIGINAL = 0;
}
