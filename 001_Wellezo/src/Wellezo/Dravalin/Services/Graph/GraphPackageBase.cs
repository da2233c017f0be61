namespace Wellezo.Dravalin.Services.Graph {
    /// <summary>
    ///   Package for the Graph DRAVALIN Service instance.
    /// </summary>
    public abstract class GraphPackageBase {
        /// <summary>
        ///   Gets the settings used to create the service instance.
        /// </summary>
        /// <value>Settings used to create the service instance.</value>
        public abstract GraphSettings Settings { get; }

        /// <summary>
        ///   Gets the constructed service instance.
        /// </summary>
        /// <value>The constructed service instance.</value>
        public abstract GraphServiceBase Service { get; }

        /// <summary>
        ///   Gets the notifier for service-related events.
        /// </summary>
        /// <value>The notifier for this service.</value>     
        public abstract GraphNotifierBase Notifier { get; }
    }
}
