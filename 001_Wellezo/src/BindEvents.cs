/// <summary>
/// Bit values 0x1 to 0x20, so events combine by OR, e.g. Start|Click = 0x9.
/// </summary>
public enum BindEvents
{
    Start           = 0x1,
    Visible         = 0x2,
    Update          = 0x4,
    Click           = 0x8,
    BackButtonClick = 0x10,
    Hold            = 0x20
}
