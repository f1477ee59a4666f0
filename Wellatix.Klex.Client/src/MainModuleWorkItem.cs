using System.Threading.Tasks;

namespace Wellatix.Klex.Client
{
    /// <summary>
    /// A work item directly below the client, shown in the main shell.
    /// </summary>
    public abstract class MainModuleWorkItem : WorkItem
    {
        public KlexClient KlexClient => (KlexClient)Parent;

        protected override async Task OnActivated()
        {
            await base.OnActivated();
            KlexClient.Shell.ContentTitle = Caption;
        }
    }
}
