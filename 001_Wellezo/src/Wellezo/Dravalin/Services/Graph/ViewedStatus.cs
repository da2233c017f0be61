namespace Wellezo.Dravalin.Services.Graph
{
    /// <summary>
    /// All takes zero, so an unset filter returns every item.
    /// </summary>
    public enum ViewedStatus
    {
        All,    //Get all types regardless
        Viewed, //Only viewed ones
        Unviewed //Only unviewed ones
    }
}
