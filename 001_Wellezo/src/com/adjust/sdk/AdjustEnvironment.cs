/*
 * Names two environments; Sandbox, with implicit value 0, is the enum's default.
 */
namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }
}
