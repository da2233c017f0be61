namespace Wellezo.Dravalin.Services.Zoom
{
    /// <summary>
    /// The states of the websocket connection
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// Websocket Connection is closed
        /// </summary>
        Disconnected,

        /// <summary>
        /// Websocket Connection is in the middle of making the connection
        /// </summary>
        Connecting,

        /// <summary>
        /// Websocket Connection is up
        /// </summary>
        Connected
    }
}
