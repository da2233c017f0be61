/*
 * WebSocket connection states stored as ushort, starting with Connecting at 0.
 */
namespace Wellezo.Core.WebSocket
{
    public enum ReadyState : ushort
    {
        Connecting,
        Open,
        Closing,
        Closed
    }
}
