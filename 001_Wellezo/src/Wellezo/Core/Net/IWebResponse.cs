/*
 * Read-only view of a finished web response: its body as text or bytes, the status code and the
 * headers.
 */
using System.Collections.Generic;

namespace Wellezo.Core.Net
{
    public interface IWebResponse
    {
        string Text { get; }
        byte[] Bytes { get; }
        int Status { get; }
        Dictionary<string, string> Headers { get; }
        string GetHeader(string headerName);
    }
}
