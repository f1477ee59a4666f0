using System.Net.Http;
using Autofac;
using Wellatix.Klex.Client.ExhibitionDatabases;
using Wellatix.Klex.Client.ExhibitionList;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Client.KlexWeb
{
    /// <summary>
    /// Registers the clients of the web platform. Auth is shared, so every client sees one
    /// sign-in and its changes.
    /// </summary>
    public class KlexWebModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<Auth>().SingleInstance();
            builder.Register(c => new HttpClient()).SingleInstance();
            builder.RegisterType<CatalogWebApi>();
            builder.RegisterType<UserInfoApiClient>();
            builder.RegisterType<RemoteExhibitionService>().As<IRemoteExhibitionService>();
            builder.RegisterType<PlanningDbDownloader>().As<IPlanningDbDownloader>();
            builder.RegisterType<ImageBundleDownloader>().As<IImageBundleDownloader>();
            builder.RegisterType<BreedImageSource>().As<IImageSource>();
        }
    }
}
