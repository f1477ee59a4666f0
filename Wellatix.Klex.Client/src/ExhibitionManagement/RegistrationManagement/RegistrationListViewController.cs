/*
 * List controller for an exhibition's registrations. Besides the base list behaviour, it handles
 * CSV-style export, a form letter popup, toggling the award pickup flag, and a guard that blocks
 * adding while the exhibition has no competitions. The popup builds its own form letter list with
 * a FormLetterListViewController. Its print button is answered here by grouping the registrations
 * currently being worked with by exhibitor.
 */
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Autofac;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement
{
    internal class RegistrationListViewController : ListViewController<Entities.Registration>
    {
        private readonly Wellatix.Klex.DataAccess.IRegistrationAccess registrationAccess;
        private readonly IExhibitionViewFactory viewFactory;
        private readonly IRegistrationListView listView;
        private readonly IShell shell;
        private readonly Wellatix.Klex.DataAccess.IDataAccessFactory dataAccessFactory;
        private readonly Wellatix.Klex.Entities.Exhibition exhibition;

        public RegistrationListViewController(IRegistrationListView listView, IShell shell, Wellatix.Klex.DataAccess.IDataAccessFactory dataAccessFactory, IExhibitionViewFactory viewFactory, Exhibition exhibition)
            : base(listView, shell)
        {
            this.listView = listView;
            this.shell = shell;
            this.dataAccessFactory = dataAccessFactory;
            // One registration access is kept for the whole controller and reused by every
            // pickup-flag update.
            registrationAccess = dataAccessFactory.GetRegistrationAccess();
            this.viewFactory = viewFactory;
            this.exhibition = exhibition;

            listView.RegistrationExport += listView_RegistrationExport;
            listView.FormLetterClicked += listView_FormLetterClicked;
            listView.RegistrationIsAwardPickedUpChanged += listView_RegistrationIsAwardPickedUpChanged;

            // The color column is shown only when at least one standard of the exhibition has a
            // color level.
            listView.SetColorColumnVisibility(exhibition.Standards.Count(s => s.HasColorLevel) != 0);
        }

        private void listView_FormLetterClicked(object sender, EventArgs e)
        {
            IFormLetterListView formLetterListView = this.viewFactory.GetFormLetterListView();
            // Each click builds a fresh popup view and controller, so the print subscription below
            // belongs to that popup alone.
            formLetterListView.ListViewBehaviour = new ListViewBehaviour<FormLetter>(new FormLetterListViewController(formLetterListView, this.shell, this.dataAccessFactory, this.viewFactory, this.exhibition));
            formLetterListView.PrintItemButtonClicked += this.formLetterListView_PrintItemButtonClicked;
            // The letters are loaded directly into the popup's entity collection before it is
            // shown.
            this.dataAccessFactory.GetFormLetterAccess().FillFormLettersByExhibition(formLetterListView.Entities, this.exhibition);
            this.shell.ShowInPopup(formLetterListView);
        }

        private void listView_RegistrationIsAwardPickedUpChanged(object sender, System.EventArgs e)
        {
            // Senders that are not a Registration are ignored. The registration itself carries the
            // changed flag to UpdateIsAwardPickedUp.
            if (sender is Entities.Registration registration)
            {
                registrationAccess.UpdateIsAwardPickedUp(registration);
            }
        }

        private void formLetterListView_PrintItemButtonClicked(object sender, DataEventArgs e)
        {
            FormLetter formLetter = ((FormLetter)e.Data);
            // This yields one FormLetterExhibitor per distinct exhibitor, each with the chosen
            // letter. For example, three registrations from two exhibitors give two items. The
            // query is deferred, so it runs against RegistrationsToWorkWith only when the receiver
            // enumerates it.
            IEnumerable<Entities.FormLetterExhibitor> formLetterExhibitors = this.listView.RegistrationsToWorkWith.GroupBy(r => r.Exhibitor).Select(g => new FormLetterExhibitor
            {
                Exhibitor = g.Key,
                Registrations = g.Select(x => x),
                FormLetter = formLetter
            });
            // The result is handed back by overwriting e.Data, which the popup reads after raising
            // the event.
            e.Data = formLetterExhibitors;
        }

        private void listView_RegistrationExport(object sender, ExportEventArgs<Entities.Registration> e)
        {
            // The export writes to the stream supplied by the view, with ";" as the field
            // separator.
            new RegistrationExporter(e.StreamWriter, e.List, ";").Export();
        }

        protected override IEditView<Registration> GetEditView()
        {
            return viewFactory.GetRegistrationEditView();
        }

        protected override IEditViewController GetEditViewController(IEditView<Registration> editView)
        {
            return new RegistrationEditViewController((IRegistrationEditView)editView, shell, dataAccessFactory, exhibition);
        }

        public override void DeleteEntity(Registration entityToDelete)
        {
            throw new NotImplementedException("Cannot delete registrations here any more. Just in registration-portal.example");
        }

        protected override Registration CreateEntity()
        {
            throw new NotImplementedException("Cannot create registrations here any more. Just in registration-portal.example");
        }

        public override void DeleteEntities(IEnumerable<Registration> entitiesToDelete)
        {
            
        }

        public override void ShowAddView()
        {
            // With no competitions, adding is refused with a message and the base add view is
            // never opened.
            if (this.exhibition.Competitions.Count == 0)
            {
                this.shell.ShowError(Translator.Instance.Captions["createCompetitionMessage"]);
            }
            else
            {
                base.ShowAddView();
            }
        }
    }
}
