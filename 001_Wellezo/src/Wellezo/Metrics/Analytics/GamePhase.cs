namespace Wellezo.Metrics.Analytics
{
    /// <summary>
    /// Game phases are numbered by position from InGame at 0, so inserting a member anywhere but
    /// the end shifts every stored or sent number after it.
    /// </summary>
    public enum GamePhase
    {
        InGame,
        InMainMenu,
        InLevelSelection,
        InLoading,
        InDialog,
        InCoreLoop,
        InAppStartLoading,
        InAppResumeLoading,
        InStoreDialog,
        InChatDialog,
        InTradeDialog,
        InLeagueDialog,
        InLeaderboardDialog,
        InMatchmakingDialog,
        InEndOfGameDialog,
        InPvPLoop
    }
}
