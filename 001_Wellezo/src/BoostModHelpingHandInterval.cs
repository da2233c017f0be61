/*
 * Boost modifier that replaces the incoming value outright with amount, ignoring both that value
 * and all parameters.
 */
using BehaviorDesigner.Runtime.Tasks;
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(787, typeof(ProtoBoostModifier))]
public class BoostModHelpingHandInterval : ProtoBoostModifier
{
    public BoostModHelpingHandInterval()
    {
        this.type = BoostModifierType.HelpingHand_IntervalTime;
    }

    public override int ApplyModifier(int valueToBoost, params object[] parameters)
    {
        return this.amount;
    }
}
