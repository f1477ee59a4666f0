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
using Xunit;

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
        /// What the exhibition list shows, the last list it was handed.
        /// </summary>
        public IEnumerable<IListExhibition> ListedExhibitions => (IEnumerable<IListExhibition>)ExhibitionListView.ReceivedCalls().Last(c => c.GetMethodInfo().Name == "SetExhibitions").GetArguments()[0];

        /// <summary>
        /// Opens the listed exhibition as the exhibition list does, and waits until that is done.
        /// </summary>
        public async Task OpenFromList(IListExhibition exhibition)
        {
            ExhibitionListView.SelectedExhibition.Returns(exhibition);
            var opened = Called(Shell, s => s.HideLoadingIndicator());
            ExhibitionListView.ExhibitionOpen += Raise.Event();
            await opened;
        }

        /// <summary>
        /// Completes once the substitute's member is called (e.g. at the end of an async void
        /// event handler), or after 30 s.
        /// </summary>
        public static Task Called<T>(T substitute, Action<T> member) where T : class
        {
            var called = new TaskCompletionSource<bool>();
            substitute.When(member).Do(_ => called.TrySetResult(true));
            return Task.WhenAny(called.Task, Task.Delay(30000));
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
    /// Tests that run alone, so that no other test's work runs beside them.
    /// </summary>
    [CollectionDefinition(nameof(Alone), DisableParallelization = true)]
    public class Alone
    {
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
