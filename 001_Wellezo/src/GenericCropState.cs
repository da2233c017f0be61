/// <summary>
/// Crop growth stages in order: Idle, Seeded, two growing steps, then Grown.
/// </summary>
public enum GenericCropState
{
	Idle,
	Seeded,
	Growing_01,
	Growing_02,
	Grown
}
