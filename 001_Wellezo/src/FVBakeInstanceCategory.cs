/// <summary>
/// Bake instance groups valued 0 to 4; kCount equals 5, the number of groups.
/// </summary>
public enum FVBakeInstanceCategory
{
    OpaqueYRot, 
    Transparent, 
    OpaqueNoYRot, 
    Water, 
    Shadow, 
    kCount
}
