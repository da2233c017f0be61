/// <summary>The dialog that opens the bubble-shooter minigame from the waterfall's main screen.</summary>
public class WaterfallMinigame1ConversionViewModel : ViewModelBase
{
}
