/*
 * Opens the box list for the current exhibition each time the work item is activated. It builds a
 * fresh view and BoxListViewController, fills the view with the exhibition's default competitions
 * and every box of its registrations, and shows it in the exhibition shell's content area.
 */
using Wellatix.Klex.Client.ExhibitionManagement.AnimalManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Wellatix.Klex.Client.ExhibitionManagement.BoxManagement
{
    class BoxListWorkItem : ExhibitionChildWorkItem
    {
        IRegistrationAccess registrationAccess;
        readonly IShell shell;
        readonly IBackupService backupService;


        public BoxListWorkItem(IShell shell, IBackupService backupService)
        {
            this.shell = shell;
            this.backupService = backupService;
        }

        public override object ImageData
        {
            get
            {
                return ExhibitionWorkItem.ExhibitionShell.BoxListImageData;
            }
        }

        public override string Caption
        {
            get
            {
                return Translator.Instance.Captions["boxes"];
            }
        }

        protected override string HelpTopicId
        {
            get
            {
                return "700";
            }
        }

        protected async override Task OnActivated()
        {
            await base.OnActivated();

            // The registration access is fetched once and reused on later activations.
            if (registrationAccess == null)
            {
                registrationAccess = ExhibitionWorkItem.DataAccessFactory.GetRegistrationAccess();
            }
            IBoxListView boxListView = ViewFactory.GetBoxListView();
            // A new controller is built on each activation. It is not kept in a field, and the
            // view's event subscriptions hold it.
            BoxListViewController boxListViewController = new BoxListViewController(boxListView, shell, this.ExhibitionWorkItem.DataAccessFactory, this.KlexClient.ViewFactory.GetExhibitionViewFactory(), this.ExhibitionWorkItem.Exhibition, backupService);
            
            // Only competitions of type DefaultCompetition are listed.
            foreach (DefaultCompetition competition in this.ExhibitionWorkItem.Exhibition.Competitions.OfType<DefaultCompetition>().ToList())
            {
                boxListView.Competitions.Add(competition);
            }

            var registrationList = new List<Registration>();
            registrationAccess.FillRegistrationsByExhibition(registrationList, this.ExhibitionWorkItem.Exhibition);
            // Boxes from all registrations are flattened into one list; the view receives it after
            // the controller is built.
            var boxList = registrationList.SelectMany(r => r.Boxes).ToList();
            boxListView.Boxes = boxList;

            this.ExhibitionWorkItem.ExhibitionShell.ShowInContentArea(boxListView);
        }
    }
}
