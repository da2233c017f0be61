/// <summary>
/// Alliance onboarding steps, stored with explicit values 0 through 3 in order.
/// </summary>
public enum AllianceFlowState
{
    NotStarted = 0,
    RebuiltEmbassy = 1,
    GrantedFirstKnight = 2,
    UsedFirstKnight = 3,
}
