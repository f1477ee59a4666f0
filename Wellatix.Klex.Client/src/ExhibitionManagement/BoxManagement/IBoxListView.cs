/*
 * Declares the box list view. It raises command events for numbering, judge assignment, editing,
 * label printing, backup, export and rating import or export, and it exposes the boxes, a
 * selection and toggles for column visibility.
 */
using System;
using System.Collections.Generic;
using Wellatix.Klex.Client.ExhibitionManagement.RatingManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.BoxManagement
{
    public interface IBoxListView
    {
        event EventHandler AssignBoxNumbersClicked;
        event EventHandler AssignJudgesClicked;
        event EventHandler EditClicked;
        event EventHandler PrintLabelsClicked;
        /// <summary>
        /// Backup carries a string payload in GenericDataEventArgs, unlike the plain EventHandler
        /// commands above it.
        /// </summary>
        event EventHandler<GenericDataEventArgs<string>> DatabaseBackup;
        event EventHandler<ExportEventArgs<Box>> BoxExport;
        /// <summary>
        /// Read-only, unlike Boxes below, which a caller sets as a whole list.
        /// </summary>
        IEnumerable<Box> BoxesToWorkWith { get; }
        IList<Box> Boxes { get; set; }
        /// <summary>
        /// Import carries plain DataEventArgs, while the rating export below uses the typed
        /// XMLExportEventArgs over Box.
        /// </summary>
        event EventHandler<DataEventArgs> AnimalRatingImport;
        event EventHandler<XMLExportEventArgs<Box>> AnimalRatingExport;
        Box SelectedBox { get; set; }
        bool CanAssignBoxNumber { get; set; }
        ICollection<DefaultCompetition> Competitions { get; }
        void SetCategoryColumnVisibility(bool isVisible);
        void SetColorColumnVisibility(bool isVisible);
        void SetBreedSizeColumnVisibility(bool isVisible);
        void SetSubGroupColumnVisibility(bool isVisible);
    }
}
