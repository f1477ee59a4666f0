/*
 * Declares a judge-assignment dialog that raises OK and exposes the full judge list plus the
 * judges chosen.
 */
using System;
using System.Collections.Generic;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.BoxManagement
{
    public interface IAssignJudgesView
    {
        event EventHandler OkClicked;
        IEnumerable<Judge> SelectedJudges { get; }
        IList<Judge> Judges { get; }
    }
}
