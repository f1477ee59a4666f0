using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using NSubstitute;
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.ExhibitionDatabases;
using Wellatix.Klex.Client.ExhibitionList;
using Wellatix.Klex.Client.ExhibitionManagement;
using Wellatix.Klex.Client.KlexWeb;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Tests.Client
{
    /// <summary>
    /// The client as the program builds it from ClientModule, with fakes for the views and the
    /// settings that the WPF part registers.
    /// </summary>
    internal class ClientHarness
    {
        public readonly IKlexClientViewFactory ViewFactory = Substitute.For<IKlexClientViewFactory>();
        public readonly IShell Shell = Substitute.For<IShell>();
        public readonly IExhibitionViewFactory ExhibitionViews;
        public readonly IUserSettings Settings = Substitute.For<IUserSettings>();
        public readonly IExhibitionListView ExhibitionListView = Substitute.For<IExhibitionListView>();
        public readonly OfflineExhibitionList OfflineExhibitions = new OfflineExhibitionList();
        public readonly IAuthTokenStore TokenStore = Substitute.For<IAuthTokenStore>();
        public readonly IContainer Container;
        public readonly KlexClient Client;

        /// <summary>
        /// With webPlatform the web services of ClientModule stay registered, else fakes stand in.
        /// </summary>
        public ClientHarness(bool webPlatform = false)
        {
            ViewFactory.GetShell().Returns(Shell);
            ExhibitionViews = ViewFactory.GetExhibitionViewFactory();
            Shell.NavigationView.CreateItem().Returns(_ => Substitute.For<INavigationItem>());
            ExhibitionViews.GetExhibitionShell().NavigationView.CreateItem().Returns(_ => Substitute.For<INavigationItem>());
            var settingsService = Substitute.For<IUserSettingsService>();
            settingsService.Get().Returns(Settings);

            var builder = new ContainerBuilder();
            builder.RegisterModule<ClientModule>();
            builder.RegisterInstance(ViewFactory);
            builder.RegisterInstance(Shell);
            builder.RegisterInstance(settingsService);
            builder.RegisterInstance(ExhibitionListView);
            builder.RegisterInstance(OfflineExhibitions).As<IOfflineExhibitionList>();
            builder.RegisterInstance(TokenStore);
            if (!webPlatform)
            {
                builder.RegisterInstance(new RemoteExhibitions()).As<IRemoteExhibitionService>();
                builder.RegisterInstance(Substitute.For<IPlanningDbDownloader>());
                builder.RegisterInstance(Substitute.For<IImageSource>());
            }

            Container = builder.Build();
            Client = Container.Resolve<KlexClient>();
        }

        /// <summary>
        /// Starts the client and opens the exhibition in the folder.
        /// </summary>
        public async Task<ExhibitionWorkItem> OpenExhibition(string exhibitionDirectory)
        {
            await Client.Start();
            await Client.OpenExhibition(exhibitionDirectory);
            return Client.Children.OfType<ExhibitionWorkItem>().Single();
        }

        /// <summary>
        /// Activates the open exhibition's work item of the type named.
        /// </summary>
        public async Task<WorkItem> Activate(ExhibitionWorkItem exhibition, string typeName)
        {
            var workItem = exhibition.Children.Single(c => c.GetType().Name == typeName);
            await workItem.Activate();
            return workItem;
        }
    }

    /// <summary>
    /// The exhibitions kept on this machine, in memory.
    /// </summary>
    internal class OfflineExhibitionList : IOfflineExhibitionList
    {
        public readonly List<IOfflineExhibition> Exhibitions = new List<IOfflineExhibition>();

        public void AddOfflineExhibition(IOfflineExhibition exhibition) => Exhibitions.Add(exhibition);

        public IEnumerable<T> GetOfflineExhibitions<T>(Func<IOfflineExhibition, T> createExhibition) => Exhibitions.Select(createExhibition).ToList();
    }

    internal class RemoteExhibitions : IRemoteExhibitionService
    {
        public Task<IEnumerable<T>> GetRemoteExhibitions<T>(Func<IRemoteExhibition, T> exhibitionFactory) => Task.FromResult(Enumerable.Empty<T>());
    }
}
