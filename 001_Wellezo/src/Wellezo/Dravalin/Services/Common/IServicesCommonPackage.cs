/*
 * Disposable bundle exposing service settings and the base service client.
 */
using System;

namespace Wellezo.Dravalin.Services.Common
{
    public interface IServicesCommonPackage : IDisposable
    {
        ServicesSettings Settings { get; }
        ServiceClientBase Client { get; }
    }
}
