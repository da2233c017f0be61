/// <summary>
/// Crafting dialog callbacks for ingredients, slot animations, arrows and fly-off text, which an
/// implementer must provide so that crafting flow code can drive the dialog's visuals.
/// </summary>
public interface ICraftingDialog
{
	bool CheckAllIngredients();
	void ForceShowBuyout();
	void OnIngredientPress(bool pressed);
	void PlaceArrow(float y);
	void SpawnFullFlyOffText();
	void SpawnSlotsFullFlyOffText();
	void OnStartCraftingAnimationComplete();
	void GrowNextSlot();
	void ShrinkNextSlot();
	void StartRecipeAnimation( string item );
}
