using System.Linq;

/// <summary>
/// A critter's card in the collection: its icon, how many the player collected, and the icons of
/// the habitat's critters it drops among (its drop cells).
/// </summary>
public class CritterCollectionCard : ViewModelBase
{
	private CritterCollectionCellModel _model;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		_model = models.Length > 0 ? models[0] as CritterCollectionCellModel : null;
		base.Initialize(parent, models);
	}

	public string icon
	{
		get { return _model.critter.icon; }
	}

	public int collected
	{
		get { return InventoryHelper.Currency.GetCount(_model.critter.id); }
	}

	public string[] dropIcons
	{
		get { return _model.habitat.proto.feed.GetCrittersByWeight().Where(critter => critter != null).Select(critter => critter.icon).ToArray(); }
	}
}
