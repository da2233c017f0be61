/// <summary>
/// Reads models[0] without a length check, so an empty models array throws before anything else
/// runs. When the model is not a reward, nothing is initialized.
/// </summary>
public class XPromoRewardViewModel : ViewModelBase
{
    private XPromoRewardDialogViewModel.XPromoReward _reward = new XPromoRewardDialogViewModel.XPromoReward();

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        if (models[0] is XPromoRewardDialogViewModel.XPromoReward)
        {
            // We are done parsing the model data we will need to show to the UI so continue build the ViewModel
            base.Initialize(parent, models);
            _reward = models[0] as XPromoRewardDialogViewModel.XPromoReward;

            if (_reward != null)
            {
                // Grants the reward, marks the flag and closes the parent dialog in one pass, so
                // this view model only lives for the instant it is initialized.
                UIHelper.DooberReward(_reward.Item, _reward.Amount, transform.position);

                InventoryHelper.SetFlag("fvce_xpromo_reward", 2);

                _parent.GetComponent<SVDialog>().CloseDialog();
            }
        }
    }
}
