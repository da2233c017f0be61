/*
 * Holds connection settings: a game id, plus host and port fixed at construction.
 */
namespace Wellezo.Dravalin.Services.Zoom
{
    public class ZoomSettings
    {
        /// <summary>
        /// When omitted, Host defaults to "zoom.example" and Port to 8890; both have private
        /// setters, while GameId stays publicly settable.
        /// </summary>
        public ZoomSettings(string gameId, string host = "zoom.example", int port = 8890)
        {
            GameId = gameId;
            Host = host;
            Port = port;
        }

        public string Host { get; private set; }
        public int Port { get; private set; }

        public string GameId { get; set; }
    }
}
