/*
 * Registers the WPF client's exhibition list view, view factory, shell and settings service with
 * Autofac, each as one shared instance for the container's lifetime.
 */
using Autofac;
using Wellatix.Klex.Client;

using Wellatix.Klex.Client.ExhibitionList;
using Wellatix.Klex.Client.ExhibitionManagement;
using Wellatix.Klex.Client.KlexWeb;

namespace Wellatix.Klex.UI.Wpf
{
    class UIModule: Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // SingleInstance gives every resolve of the view the same exhibition list for the
            // container's lifetime.
            builder.RegisterType<ExhibitionList>().As<IExhibitionListView>().SingleInstance();

            builder.RegisterType<KlexClientViewFactory>().As<IKlexClientViewFactory>().SingleInstance();
            // The shell comes from the factory's GetShell on first resolve and is then reused.
            builder.Register(c => c.Resolve<IKlexClientViewFactory>().GetShell()).As<IShell>().SingleInstance();
            // One instance answers all three interfaces, so settings, tokens and the offline list
            // go through one object.
            builder.RegisterType<WpfApplicationUserSettingsService>().As<IUserSettingsService, IAuthTokenStore, IOfflineExhibitionList>().SingleInstance();
        }
    }
}
