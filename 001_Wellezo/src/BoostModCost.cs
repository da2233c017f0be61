/*
 * Boost modifier that changes an integer cost only when the currency id passed as the first
 * parameter appears in the comma-separated currencyId list. The configured operation then adds to,
 * scales, replaces or doubles the value. Any other currency gets the value back unchanged.
 */
using System;
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(792, typeof(ProtoBoostModifier))]
public class BoostModCost : ProtoBoostModifier
{
    public enum Operation
    {
        ADD,
        MULTIPLY,
        SET,
        DOUBLE
    }

    [ProtoMemberAttribute(8, IsRequired = false)]
    public string currencyId;

    [ProtoMemberAttribute(9, IsRequired = false)]
    public Operation operation = Operation.ADD;


    public BoostModCost()
    {
        this.type = BoostModifierType.Cost;
    }

    /// <summary>
    /// Example: currencyId "gold,gems", operation MULTIPLY, amount 150, value 200 with currency
    /// "gems" gives 300. With a currency that is not in the list, the value stays 200.
    /// </summary>
    public override int ApplyModifier(int valueToBoost, params object[] parameters)
    {
        string playCurrencyId = parameters[0] as string;

        string[] valuesId = currencyId.Split(',');
        if (System.Array.IndexOf(valuesId, playCurrencyId) >= 0)
        {
            switch (operation)
            {
                case Operation.ADD:
                    valueToBoost += amount;
                    break;
                case Operation.MULTIPLY:
                    // amount is read as a percentage, so 50 halves the value. The float product is
                    // truncated toward zero, so 7 with amount 50 gives 3.
                    valueToBoost = (int)((float)valueToBoost * ((float)amount / 100.0f));
                    break;
                case Operation.SET:
                    valueToBoost = amount;
                    break;
                case Operation.DOUBLE:
                    // DOUBLE ignores amount entirely.
                    valueToBoost += valueToBoost;
                    break;
                default:
                    break;
            }
        }

        return valueToBoost;

    }
}
