/*
 * Assembles the graph package by building a GraphService from the shared client and settings,
 * optionally wrapping it in a telemetry decorator, and taking the notifier directly from settings;
 * the three properties return these values unchanged.
 */
using Wellezo.Dravalin.Services.Common;

namespace Wellezo.Dravalin.Services.Graph {
    public class GraphPackage : GraphPackageBase {
        readonly GraphServiceBase service;
        readonly GraphNotifierBase notifier;
        readonly GraphSettings settings;

        public GraphPackage(ServicesCommonPackageBase servicesCommon,
                            GraphSettings settings) {
            this.settings = settings;

            // Build the service and any "decorators" around it.
            GraphServiceBase s = new GraphService(servicesCommon.Client, servicesCommon.Settings);
            // Wrapping needs both the flag and a non-null analytics package; otherwise the plain
            // service is kept.
            if (settings.TelemetryEnabled && settings.AnalyticsPackage != null) {
                s = new GraphServiceTelemetryDecorator(s, settings.AnalyticsPackage.AnalyticsTelemetry,
                                                       settings.TelemetryUserData);
            }
            // Callers receive the outermost layer, so calls pass through the decorator when it is
            // present.
            service = s;

            // Notifier is setup by the user for us
            notifier = settings.Notifier;
        }

        public override GraphSettings Settings { get { return settings; } }
        public override GraphServiceBase Service { get { return service; } }
        public override GraphNotifierBase Notifier { get { return notifier; } }
    }
}
