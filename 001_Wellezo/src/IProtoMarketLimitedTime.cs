/// <summary>
/// Exposes a limited-time expression and a duration expression, both read-write.
/// </summary>
public interface IProtoMarketLimitedTime {
    ProtoExpression limitedTimeExpression { get; set; }
    ProtoExpression limitedTimeDuration { get; set; }
}
