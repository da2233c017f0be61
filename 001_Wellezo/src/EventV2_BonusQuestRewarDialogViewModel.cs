using UnityEngine;

/// <summary>
/// View model for EventV2 bonus quest reward dialogs.
/// </summary>
[Unbindable]
public class EventV2_BonusQuestRewarDialogViewModel : EventV2_ContextViewModel
{
    /// <summary>
    /// Stays null until Initialize receives a ProtoEventV2BonusQuest as its first argument.
    /// </summary>
    private ProtoEventV2BonusQuest _bonusQuest;

    /// <summary>
    /// Initializes a new instance of the
    /// <see cref="EventV2_BonusQuestRewarDialogViewModel"/> class.
    /// </summary>
    public EventV2_BonusQuestRewarDialogViewModel ()
    {    
    }
        
    /// <summary>
    /// Initialize the specified view model started to the provided
    /// list of view models.
    /// </summary>
    /// <param name='parent'>
    /// The parent view model in the view model list.
    /// </param>
    /// <param name='models'>
    /// Arguments from view model init template.
    /// </param>
    override public void Initialize (ViewModelBase parent, params object[] models)
    {
        // Run the base setup before reading models, even when the argument check below rejects
        // them.
        base.Initialize (parent, models);

        // validate the models are what we expect
        if (models.Length < 1 || (!(models[0] is ProtoEventV2BonusQuest)))
        {
            // Bail out without throwing, leaving _bonusQuest null so every reward getter returns
            // an empty string.
            return;
        }

        // Only reached after the type check above, so the cast never yields null here; a wrong or
        // missing argument leaves the previous value in place.
        _bonusQuest = models[0] as ProtoEventV2BonusQuest;
    }
    
    /// <summary>
    /// Gets the reward icon.
    /// </summary>
    /// <value>
    /// The reward icon.
    /// </value>
    public string getRewardIcon
    {
        get
        {
            string result = string.Empty;
            // An empty or null lootTableId is treated like no quest at all, giving an empty icon
            // rather than a database lookup.
            if (_bonusQuest != null && !string.IsNullOrEmpty(_bonusQuest.lootTableId))
            {
                // Each getter repeats this lookup on every read; the result is used without a null
                // check, so an id that does not resolve would throw here.
                var lootTable = SVProtoDatabase.GetDataByTypeAndId<ProtoLootTable>(_bonusQuest.lootTableId);
                result = lootTable.GetLootTableIcon();
            }
            return result;
        }
    }
    
    /// <summary>
    /// Gets the name of the reward item.
    /// </summary>
    /// <value>
    /// The name of the reward item.
    /// </value>
    public string getRewardName
    {
        get
        {
            string result = string.Empty;
            if (_bonusQuest != null && !string.IsNullOrEmpty(_bonusQuest.lootTableId))
            {
                var lootTable = SVProtoDatabase.GetDataByTypeAndId<ProtoLootTable>(_bonusQuest.lootTableId);
                result = lootTable.GetItemName();
            }
            return result;
        }
    }
    
    /// <summary>
    /// Gets the description of the reward item.
    /// </summary>
    /// <value>
    /// The description of the reward item.
    /// </value>
    public string getRewardDescription
    {
        get
        {
            string result = string.Empty;
            if (_bonusQuest != null && !string.IsNullOrEmpty(_bonusQuest.lootTableId))
            {
                var lootTable = SVProtoDatabase.GetDataByTypeAndId<ProtoLootTable>(_bonusQuest.lootTableId);
                result = lootTable.GetItemDescription();
            }
            return result;
        }
    }
}
