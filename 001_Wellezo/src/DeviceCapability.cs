/// <summary>
/// Quality reductions for a device; INVALID is -1, NO_ACTION is 0, the rest 1 to 4.
/// </summary>
public enum DeviceCapability
{
	INVALID = -1,
	NO_ACTION = 0,
	LOWER_FPS,
	MEDIUM_RESOLUTION,
	LOW_QUALITY_SHADERS,
	LOWER_RESOLUTION
}
