/// <summary>
/// A building view model whose theme id is re-read every second. The id comes from the coop event's
/// current challenge theme, but only while the manager is in the challenge-active state. Any
/// missing piece gives an empty string.
/// </summary>
[Unbindable]
public class CoopEventV2_OrderBoardBuildingViewModel : EventV2BuildingViewModel
{
    [Observe(ObserveFrequency.Second)]
    public string getThemeId
    {
        get
        {
            CoopEventV2Manager.EventContext cont = _eventContext as CoopEventV2Manager.EventContext;

            if (cont == null)
            {
                LogError("Context is not CoopEventV2Manager.EventContext");
                return string.Empty;
            }

            if (_eventContext.manager == null)
            {
                LogError("Manager not set");
                return string.Empty;
            }

            CoopEventV2ChallengeActiveState state = _eventContext.manager.GetState() as CoopEventV2ChallengeActiveState;

            // Outside the challenge-active state, an empty string is returned without logging,
            // unlike the other failure cases.
            if (state == null)
            {
                return string.Empty;
            }

            ProtoCoopChallengeTheme theme = cont.CurrentChallengeTheme;

            if (theme == null)
            {
                LogError("No current theme is set");
                return string.Empty;
            }

            return theme.themeId;
        }
    }
}
