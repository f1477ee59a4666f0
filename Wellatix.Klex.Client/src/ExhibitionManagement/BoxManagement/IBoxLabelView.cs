/*
 * Declares a box-label view with settable boxes and label and an event that requests saving the
 * label.
 */
using System.Collections.Generic;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.BoxManagement
{
    public interface IBoxLabelView
    {
        IEnumerable<Box> Boxes { get; set; }
        Label Label { get; set; } 
        event System.EventHandler SaveLabelClicked;
    }
}
