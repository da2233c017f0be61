namespace Wellezo.Dravalin.Services.Graph
{
    /// <summary>
    /// Outgoing is valid only for delete; a get with it is not supported.
    /// </summary>
    public enum Direction
    {
        All, //GET OR DELETE
        Incoming, //GET OR DELETE
        Outgoing //DELETE    
    }
}
