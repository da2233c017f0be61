/// <summary>
/// Internal vehicle drive states, six values declared on one line, starting at Away.
/// </summary>
internal enum DriveState
{
    Away, Arrived, DriveInFull, DriveOutFull, DriveInEmpty, DriveOutEmptyDriveInFull
}
