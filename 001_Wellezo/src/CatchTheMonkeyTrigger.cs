/// <summary>
/// Ten triggers driving the monkey event, valued 0 to 9 with Reset as the default.
/// </summary>
public enum CatchTheMonkeyTrigger
{
    Reset,
    Cooldown,
    StartIntro,
    StartIntroFTUE,
    ReadyToStart,
    Activate,
    StartEndSequence,
    Cleanup,
    Rewards,
    EventEnd
}
