using Autofac;
using Wellatix.Klex.Client;

using Wellatix.Klex.Client.ExhibitionManagement;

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
        }
    }
}
