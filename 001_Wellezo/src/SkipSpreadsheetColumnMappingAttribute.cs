using System;

/// <summary>
/// Marks a game data member that the spreadsheet columns do not fill.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public sealed class SkipSpreadsheetColumnMappingAttribute : Attribute
{
}
