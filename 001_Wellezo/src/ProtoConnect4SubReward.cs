/*
 * Protobuf-net contract for a Connect4 sub-reward: a points id and amount plus a prize box id.
 */
using ProtoBuf;

[ProtoContract()]
public class ProtoConnect4SubReward
{
    [ProtoMember(2, IsRequired = false)] public string pointsId;
    [ProtoMember(3, IsRequired = false)] public int pointsAmount;
    [ProtoMember(4, IsRequired = false)] public string prizeBoxId;
    
    public ProtoConnect4SubReward()
    {
    }
    
    /// <summary>
    /// Evaluates the amount expression once, here, and stores the integer result, or 0 when
    /// EvaluateOrDefault falls back to its default.
    /// </summary>
    public ProtoConnect4SubReward(string pointsId, ProtoExpression pointsAmount, string prizeBoxId)
    {
        this.pointsId = pointsId;
        this.pointsAmount = pointsAmount.EvaluateOrDefault(0);
        this.prizeBoxId = prizeBoxId;
    }
}
