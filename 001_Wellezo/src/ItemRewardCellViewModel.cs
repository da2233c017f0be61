/*
 * Wraps one ItemReward for a UI cell. Initialize stores the reward and, when its proto item is an
 * inventory item, that item too. The read-only properties give the view its quantity, icon, name
 * and hint tokens and flags, and fall back to 0, an empty string or false until a reward is
 * stored. DropDoober spawns the reward's on-screen doober at the cell's position: either a
 * configured SVDoober or, for a prize box being unwrapped, the reward's own no-grant path.
 */
using UnityEngine;
using Wellezo;
using Wellezo.MelnoTo;

public class ItemRewardCellViewModel : ViewModelBase
{
    // Private Constants ========
    private const int REQUIRED_ARGUMENT_COUNT   =   1;
    
    // Private Members ==========
    protected ItemReward _reward                        =   null;
    protected ProtoInventoryItem _inventoryItem         =   null;
    // ==========================

    // Initialization ===========
    public ItemRewardCellViewModel() { }

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        // Only an ItemReward in the first slot is accepted. Anything else, including null (which
        // fails the is test), returns before base.Initialize and leaves both fields null.
        if ( models.Length < REQUIRED_ARGUMENT_COUNT || !(models[0] is ItemReward) || models[0] == null )
        { return; }
        
        //Store Item Reward
        _reward     =   models[0] as ItemReward;

        //Find Inventory Item (Can be a MysteryBox, BoostPack etc)
        SVInventory inventory   =   InventoryHelper.Currency;
        // The as cast gives null for proto items that are not ProtoInventoryItem, and IsMysteryBox
        // then reads false.
        _inventoryItem          =   _reward.ProtoItem as ProtoInventoryItem;

        base.Initialize(parent, models);
    }
    // ==========================

    public virtual void DropDoober(bool grant = false, bool unwrapPrizebox = false, bool destinationIsHud = false)
    {
        // Only a prize box with unwrapPrizebox set takes the else branch. Every other combination
        // spawns a regular doober from the resource id and quantity.
        if (!_reward.IsPrizeBox || !unwrapPrizebox)
        {
            GameObject gyDoober   = SVUIManager.Instance.CreateDooberForResource(_reward.ItemId, _reward.Quantity, this.transform.position, 0, _reward.WasBoosted);
            
            if (gyDoober != null)
            {
                SVDoober doober     =   gyDoober.GetComponent<SVDoober>();
                
                if (doober != null)
                {
                    // Keeps the cell's x and y but puts the doober at the shared UI depth
                    // constant.
                    doober.transform.position               =   new Vector3(this.transform.position.x, this.transform.position.y, SVUIManager.DOOBER_GLOBAL_Z_DEPTH);
                    // The doober's size follows the cell's horizontal scale, so a cell scaled to
                    // 0.8 gives customSize 0.8.
                    doober.customSize                       =   this.transform.localScale.x;
                    doober.PauseTime                        =   1f;
                    doober.DisperseOnMap                    =   false;
                    doober.TextColor                        =   new Color(0, 0, 0);
                    // Granting is the inverse of the argument, so the default grant = false spawns
                    // the doober with granting disabled.
                    doober.disableGrant                     =   !grant;       // We want this controlled externally
                    doober.DestinationIsHud                 =   destinationIsHud;
                }
            }
        }
        else
        {
            _reward.DooberWithoutGrant(this.transform.position, 0, true, 0f, 1f);
        }
    }
    
    // Properties ==============
    public int RewardAmount                     { get { return (_reward != null) ? _reward.Quantity : 0; } }
    public string SpriteName                    { get { return (_reward != null && _reward.ProtoItem != null) ? _reward.ProtoItem.icon : string.Empty; } }
    public string ItemNameToken                 { get { return (_reward != null && _reward.ProtoItemAsData != null) ? _reward.ProtoItemAsData.GetItemName() : string.Empty; } }
    public string ItemName                      { get { return (_reward != null) ? _reward.ItemId : string.Empty; } }
    public string ItemHintToken                 { get { return (_reward != null && _reward.ProtoItemAsData != null) ? _reward.ProtoItemAsData.GetItemTooltip("reward") : string.Empty; } }
    /// <summary>
    /// True only when the reward's proto item is an inventory item whose prizeBoxId is not null or
    /// empty.
    /// </summary>
    public bool   IsMysteryBox                  { get { return (_inventoryItem != null) ? !string.IsNullOrEmpty( _inventoryItem.prizeBoxId ) : false; } }
    public bool WasBoosted                      { get { return (_reward != null) ? _reward.WasBoosted : false; } }
    // =========================
}
