/*
 * Configures a custom level-up dialog for a given level: its type, camera target, zoom and pan
 * rule, button text, optional award loot table, and feature entries given as icons, texts and
 * enable expressions.
 */
using System.Collections.Concurrent;
using ProtoBuf;


[ProtoContract]
[ProtoDerivedFromData(228, typeof(ProtoData))]
public class ProtoCustomLevelUpDialog : ProtoData
{
	/// <summary>
	/// Starts all three feature arrays empty rather than null, so code reading an instance built
	/// here can loop over them without a null check.
	/// </summary>
	public ProtoCustomLevelUpDialog()
	{
		featureIcons = new string[0];
		featureLocTexts = new string[0];
		featureEnabledExpressions = new ProtoExpression[0];
	}

	[ProtoMember(2, IsRequired = false)]
	public int level { get; set; }

	[ProtoMember(3, IsRequired = false)]
	public CustomLevelUpDialogType type { get; set; }

	[ProtoMember(4, IsRequired = false)]
	public string cameraTarget { get; set; }

	[ProtoMember(5, IsRequired = false)]
	[StringReferenceValidator("Dialogs", 0, true)]
	public string buttonLocText { get; set; }

	[ProtoMember(6, IsRequired = false)]
	public string[] featureIcons { get; set; }

	[ProtoMember(7, IsRequired = false)]
	public string[] featureLocTexts { get; set; }

	[ProtoMember(8, IsRequired = false)]
	public bool autoTapAfterPan { get; set; }

	[ProtoMember(9, IsRequired = false)]
	public int cameraZoom { get; set; }

	[ProtoMember(10, IsRequired = false)]
	public ProtoExpression cameraPanEnabledExpression { get; set; }

	[ProtoMember(11, IsRequired = false)]
	public ProtoExpression[] featureEnabledExpressions { get; set; }

    [ProtoMember(12, IsRequired = false)]
    public string awardItemsLootTable { get; set; }
}
