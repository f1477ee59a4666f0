/*
 * Declares a box-by-box rating view with next, previous, jump and save events; BoxNumber is
 * nullable, and CanMoveUp and CanMoveDown are write-only flags.
 */
using System;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.BoxManagement
{
    public interface IBoxOrientedRatingView
    {
        event EventHandler NextBoxClicked;
        event EventHandler PreviousBoxClicked;
        event EventHandler JumpToBox;
        event EventHandler SaveClicked;
        int? BoxNumber { get; }
        Box Box { get; set; }
        bool CanMoveUp { set; }
        bool CanMoveDown { set; }
    }
}
