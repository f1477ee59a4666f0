using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Wellatix.Klex.Client.ExhibitionManagement;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client
{
    /// <summary>
    /// An open exhibition: its shell with one navigation item for each of its work items, and a
    /// sub-item for each of their own work items.
    /// Exhibition, DataAccessFactory and ExhibitionDirectory are set before Init.
    /// </summary>
    public class ExhibitionWorkItem : MainModuleWorkItem
    {
        private readonly IEnumerable<ExhibitionChildWorkItem> childWorkItems;

        public ExhibitionWorkItem(IEnumerable<ExhibitionChildWorkItem> childWorkItems)
        {
            this.childWorkItems = childWorkItems;
        }

        public Exhibition Exhibition { get; set; }

        public IDataAccessFactory DataAccessFactory { get; set; }

        public string ExhibitionDirectory { get; set; }

        public IExhibitionShell ExhibitionShell { get; private set; }

        public override string Caption => Exhibition.Name;

        public override void Init(WorkItem parent)
        {
            base.Init(parent);
            ExhibitionShell = KlexClient.ViewFactory.GetExhibitionViewFactory().GetExhibitionShell();
            foreach (var child in childWorkItems)
            {
                child.Init(this);
                var item = CreateNavigationItem(child);
                foreach (var grandchild in child.Children)
                {
                    item.AddChild(CreateNavigationItem(grandchild));
                }
                ExhibitionShell.NavigationView.AddItem(item);
            }
        }

        private INavigationItem CreateNavigationItem(WorkItem workItem)
        {
            var item = ExhibitionShell.NavigationView.CreateItem();
            item.Text = workItem.Caption;
            item.ImageData = workItem.ImageData;
            item.Action = new ActivateWorkItemAction(workItem);
            return item;
        }

        /// <summary>
        /// Shows the exhibition shell, with the first work item unless one is active.
        /// </summary>
        protected override async Task OnActivated()
        {
            await base.OnActivated();
            KlexClient.Shell.ShowInContentArea(ExhibitionShell);
            if (!Children.Any(c => c.IsActive))
            {
                await Children.First().Activate();
            }
        }
    }
}
