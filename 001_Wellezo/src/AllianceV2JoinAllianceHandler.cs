/// <summary>
/// Join request handler taking the alliance and the callback that receives its result.
/// </summary>
public delegate void AllianceV2JoinAllianceHandler(AllianceInfo allianceInfo, AllianceResultCallback callback);
