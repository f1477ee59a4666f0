/*
 * Work item that opens the registration list for the current exhibition. On activation it builds
 * the list view and its controller and feeds in the exhibition's DefaultCompetition entries. It
 * then loads all registrations for the exhibition, writes the load time to the console, and shows
 * the view in the exhibition shell's content area.
 */
using System.Collections.Generic;
using Autofac;
using Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using System;
using System.Threading.Tasks;
using System.Linq;

namespace Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement
{
    class RegistrationListWorkItem : ExhibitionChildWorkItem
    {
        public override object ImageData => this.ExhibitionWorkItem.ExhibitionShell.RegistrationListImageData;

        public override string Caption => Translator.Instance.Captions["registrations"];

        protected override string HelpTopicId
        {
            get { return "560"; }
        }

        protected async override Task OnActivated()
        {
            // The base activation is awaited before any view is built.
            await base.OnActivated();

            var registrationListView = ViewFactory.GetRegistrationListView();
            registrationListView.ListViewBehaviour = new ListViewBehaviour<Registration>(new RegistrationListViewController(registrationListView, this.KlexClient.Shell, this.ExhibitionWorkItem.DataAccessFactory, this.KlexClient.ViewFactory.GetExhibitionViewFactory(), this.ExhibitionWorkItem.Exhibition));
            registrationListView.Exhibition = this.ExhibitionWorkItem.Exhibition;

            // Only DefaultCompetition instances reach the view; other competition kinds are
            // skipped. ToList snapshots the filtered sequence before the loop adds to the view's
            // list.
            foreach (var competition in this.ExhibitionWorkItem.Exhibition.Competitions.OfType<DefaultCompetition>().ToList())
            {
                registrationListView.Competitions.Add(competition);
            }

            var registrationAccess = this.ExhibitionWorkItem.DataAccessFactory.GetRegistrationAccess();
            // The measured span covers both the database fill and SetRegistrations.
            var timeStart = DateTime.Now;
            var registrations = new List<Registration>();
            registrationAccess.FillRegistrationsByExhibition(registrations, ExhibitionWorkItem.Exhibition);
            registrationListView.SetRegistrations(registrations);
            var timeEnd = DateTime.Now;
            System.Console.WriteLine("Dauer: {0}", timeEnd.Subtract(timeStart)); 
            // The view is shown only after it has been completely filled.
            this.ExhibitionWorkItem.ExhibitionShell.ShowInContentArea(registrationListView);
        }
    }
}
