// Represents the different types of storage
public enum FarmStorageType
{
    Barn,        // Represents a barn storage
    Silo,        // Represents a silo storage
    BackPorch,   // Represents the local storage on the back porch
    /// <summary>
    /// All is 3 and stands for every storage rather than a single one.
    /// </summary>
    All        // Represents all storages
}
