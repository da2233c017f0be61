/// <summary>
/// The game's button, an NGUI button.
/// </summary>
public class GameUIButton : UIButton
{
}
