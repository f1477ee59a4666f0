/*
 * Declares the registration list view. An exhibition and registrations are pushed in and
 * RegistrationsToWorkWith is read back. Events cover export, assigning additional boxes, copying,
 * form letters and award pickup changes, and a toggle shows or hides the colour column.
 */
using System;
using System.Collections.Generic;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement
{
    public interface IRegistrationListView : IListView<Registration>
    {
        event EventHandler<ExportEventArgs<Registration>> RegistrationExport;
        event EventHandler AssignAdditionalBoxesClicked;
        void SetRegistrations(IEnumerable<Registration> registrations);
        IEnumerable<Registration> RegistrationsToWorkWith { get; }
        Exhibition Exhibition { get; set; }
        ICollection<DefaultCompetition> Competitions { get; }
        event EventHandler CopyClicked;
        event EventHandler FormLetterClicked;
        event EventHandler RegistrationIsAwardPickedUpChanged;
        void SetColorColumnVisibility(bool isVisible);
    }
}
