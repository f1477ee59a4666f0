/*
 * Contract for a control that reports whether items are selected, selection changes, and
 * confirmations.
 */
using System;

namespace Wellatix.Klex.UI.Wpf
{
    internal interface ISelectionControl
    {
        event EventHandler SelectionChanged;
        bool AreItemsSelected { get; }
        /// <summary>
        /// Write-only, so callers can set this flag but cannot read it back through the interface.
        /// </summary>
        bool MustConfirmOnDoubleClick { set; }
        event EventHandler SelectionConfirmed;
    }
}
