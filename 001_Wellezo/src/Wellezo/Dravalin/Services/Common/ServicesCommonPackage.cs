namespace Wellezo.Dravalin.Services.Common
{
	/// <summary>The common services package: its settings and the client its requests go through.</summary>
	public class ServicesCommonPackage : IServicesCommonPackage
	{
		public ServicesCommonPackage(ServicesSettings settings)
		{
			Settings = settings;
			Client = new ServiceClientBase();
		}

		public ServicesSettings Settings { get; private set; }

		public ServiceClientBase Client { get; private set; }

		public void Dispose()
		{
			Client = null;
		}
	}
}
