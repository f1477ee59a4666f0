/*
 * Declares the new-exhibition editor. Standards are added and selected one at a time and read back
 * as SelectedStandards, Auth is write-only, and the view raises open and login-request events.
 */
using System;
using System.Collections.Generic;
using Wellatix.Klex.Client.KlexWeb;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement
{
    public interface IExhibitionNewView : IEditView<Exhibition>
    {
        void AddStandard(AnimalStandard standard);

        void SelectStandard(AnimalStandard standard);

        IEnumerable<AnimalStandard> SelectedStandards { get; }

        event EventHandler ExhibitionOpen;

        Auth Auth { set; }

        event EventHandler LoginRequest;
    }
}
