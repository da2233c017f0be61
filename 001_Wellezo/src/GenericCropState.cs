/// <summary>What a crop field shows: nothing planted, a crop growing, or a crop ready to harvest.</summary>
public enum GenericCropState
{
	Empty,
	Growing,
	Ready
}
