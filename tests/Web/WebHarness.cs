using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Internal;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using NSubstitute;
using Wellatix.Klex.Client.KlexWeb;
using Wellatix.Klex.Tests.Client;
using Wellatix.Klex.WebServer;

namespace Wellatix.Klex.Tests.Web
{
    /// <summary>
    /// The client with its real web services, talking to the web platform stand-in
    /// (stubs/KlexWebServer). The server starts once, on a free port, and the program's AppSettings
    /// are pointed at it; the update it offers is older than the test host unless a test says
    /// otherwise. Tokens are kept in memory; the login dialog signs in as the server's user with the
    /// password given, the right one by default, and tells LoginResults the outcome.
    /// </summary>
    internal class WebHarness : ClientHarness
    {
        private static readonly Lazy<WebPlatformServer> server = new Lazy<WebPlatformServer>(StartServer);
        public readonly ILoginResultCollector LoginResults = Substitute.For<ILoginResultCollector>();
        private Tokens? tokens;

        public WebHarness(string password = null)
            : base(webPlatform: true)
        {
            var credentials = Substitute.For<ICredentials>();
            credentials.Username.Returns(Server.UserName);
            credentials.Password.Returns(password ?? Server.Password);
            ViewFactory.When(f => f.LoginWithDialog(Arg.Any<ILoginViewController>()))
                .Do(c => Task.Run(() => c.Arg<ILoginViewController>().Login(credentials, LoginResults, CancellationToken.None)).Wait());
            TokenStore.Get().Returns(_ => tokens);
            TokenStore.When(s => s.Store(Arg.Any<Tokens>())).Do(c => tokens = c.Arg<Tokens>());
            TokenStore.When(s => s.Clear()).Do(_ => tokens = null);
        }

        public static WebPlatformServer Server => server.Value;

        public T Resolve<T>() => Container.Resolve<T>();

        private static WebPlatformServer StartServer()
        {
            var started = new WebPlatformServer();
            started.Start();
            var system = typeof(ConfigurationManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic).Single(f => f.FieldType == typeof(IInternalConfigSystem));
            var settings = new AppSettingsOverlay((IInternalConfigSystem)system.GetValue(null));
            system.SetValue(null, settings);
            settings.AppSettings.Set("ClientId", "klex");
            foreach (var (key, path) in new[] { ("TokenUrl", "token"), ("UserInfoUrl", "userinfo"), ("MyExhibitionsUrl", "exhibitions"), ("ExhibitionDatabaseUrlTemplate", "exhibitions/{0}/planning-database"),
                ("BreedImagesUrlTemplate", "exhibitions/{0}/breed-images"), ("CatalogUploadUrl", "catalogs"), ("CatalogPublishUrl", "publications"), ("UpdateManifestUrl", "update/manifest.xml") })
            {
                settings.AppSettings.Set(key, started.BaseUrl + path);
            }

            return started;
        }

        /// <summary>
        /// ConfigurationManager's settings with appSettings writable. Mono builds a new read-only
        /// AppSettings on every read, so the collection itself can't be made writable there: this
        /// takes the place of ConfigurationManager's config system instead.
        /// </summary>
        private sealed class AppSettingsOverlay : IInternalConfigSystem
        {
            private readonly IInternalConfigSystem system;

            public AppSettingsOverlay(IInternalConfigSystem system)
            {
                this.system = system;
            }

            public NameValueCollection AppSettings { get; } = new NameValueCollection(ConfigurationManager.AppSettings);

            public bool SupportsUserConfig => system.SupportsUserConfig;

            public object GetSection(string configKey) => configKey == "appSettings" ? AppSettings : system.GetSection(configKey);

            public void RefreshConfig(string sectionName) => system.RefreshConfig(sectionName);
        }
    }
}
