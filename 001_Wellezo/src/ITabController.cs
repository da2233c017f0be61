/// <summary>
/// allows an object to react to an event-tab change initiated that is initiated elsewhere.
/// </summary>
public interface ITabController
{
    /// <summary>
    /// invoked when a tab is changed elsewhere.
    /// </summary>
    /// <param name="selectedTab">selected tab.</param>
    void OnTabSelected(ProtoEventV2GemTab selectedTab);
}
