using System.Threading.Tasks;
using Wellatix.Klex.Client.ExhibitionManagement;

namespace Wellatix.Klex.Client
{
    /// <summary>
    /// A work item of an open exhibition, shown in the exhibition shell.
    /// </summary>
    public abstract class ExhibitionChildWorkItem : WorkItem
    {
        public ExhibitionWorkItem ExhibitionWorkItem => (ExhibitionWorkItem)Parent;

        public KlexClient KlexClient => ExhibitionWorkItem.KlexClient;

        public IExhibitionViewFactory ViewFactory => KlexClient.ViewFactory.GetExhibitionViewFactory();

        protected override async Task OnActivated()
        {
            await base.OnActivated();
            ExhibitionWorkItem.ExhibitionShell.ContentTitle = Caption;
        }
    }
}
