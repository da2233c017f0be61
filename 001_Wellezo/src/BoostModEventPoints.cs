/*
 * Boost modifier that raises a points value by amount percent. It does so only when the first
 * parameter is an inventory item whose isEventPoint flag is set.
 */
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(793, typeof(ProtoBoostModifier))]
public class BoostModEventPoints : ProtoBoostModifier {
    public BoostModEventPoints() {
        this.type = BoostModifierType.EventPoints;
    }

    public override int ApplyModifier(int valueToBoost, params object[] parameters) {
        if (parameters.Length < 1 || !(parameters[0] is ProtoInventoryItem))
            return valueToBoost;

        ProtoInventoryItem item = parameters[0] as ProtoInventoryItem;

        if (!item.isEventPoint)
            return valueToBoost;

        // Example: 50 points with amount 20 gives round(50*120/100) = 60.
        valueToBoost = UnityEngine.Mathf.RoundToInt((float)valueToBoost * (float)(100 + amount) / 100.0f);

        return valueToBoost;
    }
}
