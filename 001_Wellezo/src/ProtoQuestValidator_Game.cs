/*
 * Declares validator types with no members of their own, so each relies entirely on its base; six
 * derive from DataValidatorAttribute and one from ProtoQuestValidator.
 */
using Valteren.Common.Service.Audio;
using Valteren.Game;
using Valteren.Util;

public class ProtoOrderSchemaValidator : DataValidatorAttribute
{
}

public class ProtoOrderboardValidator : DataValidatorAttribute
{
}

public class ProtoPrizeBoxValidator : DataValidatorAttribute{
}

public class ProtoQuestValidator_Game : ProtoQuestValidator
{
}

public class ProtoRuinValidator : DataValidatorAttribute
{
}

public class ProtoTreasureHuntValidator : DataValidatorAttribute
{
}

public class ProtoWorkshopValidator : DataValidatorAttribute
{
}
