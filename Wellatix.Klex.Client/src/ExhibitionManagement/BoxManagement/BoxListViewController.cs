/*
 * Drives the box list view of one exhibition. The constructor wires the view's events and sets
 * column visibility from the exhibition and its standards. Each handler either opens a popup or
 * runs an action on the boxes the view offers. Label, judge and box number changes are made on the
 * in-memory exhibition or boxes first, then saved through the data access factory. Rating export
 * and import, box export and backup are handed to helper classes.
 */
using Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Wellatix.Klex.Client.ExhibitionManagement.BoxManagement
{
    class BoxListViewController
    {
        IBoxListView listView;
        readonly IShell shell;
        readonly IDataAccessFactory dataAccessFactory;
        readonly Exhibition exhibition;
        readonly IBackupService backupService;
        readonly IExhibitionViewFactory viewFactory;


        public BoxListViewController(IBoxListView listView, IShell shell,
            IDataAccessFactory dataAccessFactory, IExhibitionViewFactory viewFactory, Exhibition exhibition, IBackupService backupService)
        {
            listView.CanAssignBoxNumber = exhibition.CanAssignBoxNumber;
            this.listView = listView;
            this.shell = shell;
            this.dataAccessFactory = dataAccessFactory;
            this.viewFactory = viewFactory;
            this.exhibition = exhibition;
            this.backupService = backupService;
            listView.AssignBoxNumbersClicked += new EventHandler(ListView_AssignBoxNumbersClicked);
            listView.AssignJudgesClicked += new EventHandler(ListView_AssignJudgesClicked);
            listView.EditClicked += new EventHandler(ListView_EditClicked);
            listView.PrintLabelsClicked += new EventHandler(listView_PrintLabelsClicked);
            listView.AnimalRatingExport += new EventHandler<XMLExportEventArgs<Box>>(listView_AnimalRatingExport);
            listView.AnimalRatingImport += new EventHandler<DataEventArgs>(listView_AnimalRatingImport);
            listView.BoxExport += new EventHandler<ExportEventArgs<Box>>(ListView_BoxExport);
            listView.DatabaseBackup += new EventHandler<GenericDataEventArgs<string>>(listView_DatabaseBackup);

            // The category column shows only when the exhibition has at least one category. The
            // color, breed size and sub-group columns show when at least one standard has that
            // level.
            listView.SetCategoryColumnVisibility(exhibition.Categories != null && exhibition.Categories.Count > 0);
            listView.SetColorColumnVisibility(
                exhibition.Standards.Count(s => s.HasColorLevel) != 0);
            listView.SetBreedSizeColumnVisibility(
                exhibition.Standards.Count(s => s.HasBreedSizeLevel) != 0);
            listView.SetSubGroupColumnVisibility(
                exhibition.Standards.Count(s => s.HasSubGroupLevel) != 0);
        }

        /// <summary>
        /// The event data is passed unchanged to the backup service.
        /// </summary>
        void listView_DatabaseBackup(object sender, GenericDataEventArgs<string> e)
        {
            backupService.CreateBackup(e.Data);
        }

        void listView_PrintLabelsClicked(object sender, EventArgs e)
        {
            IBoxLabelView boxLabelView = viewFactory.GetBoxLabelView();
            boxLabelView.Boxes = listView.BoxesToWorkWith;
            // With no stored label, the view starts from a new Label; SaveLabelClicked decides
            // whether it is kept.
            boxLabelView.Label = exhibition.Label ?? new Label();
            boxLabelView.SaveLabelClicked += new EventHandler(boxLabelView_SaveLabelClicked);
            shell.ShowInPopup(boxLabelView);
        }

        void boxLabelView_SaveLabelClicked(object sender, EventArgs e)
        {
            IBoxLabelView boxLabelView = (IBoxLabelView)sender;
            IExhibitionAccess exhibitionAccess = dataAccessFactory.GetExhibitionAccess();
            // A label counts as set only when it has at least one row and a format; otherwise the
            // exhibition's label is cleared. It is assigned only when it is a different object.
            if (boxLabelView.Label != null && boxLabelView.Label.Rows.Count != 0 && boxLabelView.Label.Format != null)
            {
                if (exhibition.Label != boxLabelView.Label)
                {
                    exhibition.Label = boxLabelView.Label;
                }
            }
            else
            {
                exhibition.Label = null;
            }
            // The exhibition is updated on every save, whether the label changed or not.
            exhibitionAccess.Update(exhibition);
        }

        void listView_AnimalRatingExport(object sender, XMLExportEventArgs<Box> e)
        {
            var animals = new List<Animal>();
            // Flattens the boxes in the view's working set into a List<Animal>, the type
            // AnimalRatingExporter casts to.
            foreach (var item in listView.BoxesToWorkWith.SelectMany(b => b.Animals))
            {
                animals.Add(item);
            }
            new AnimalRatingExporter(e.XmlTextWriter, animals).Export();
        }

        void listView_AnimalRatingImport(object sender, DataEventArgs e)
        {
            // Import matches against all of the view's boxes, while export uses only
            // BoxesToWorkWith.
            new AnimalRatingImporter(shell, dataAccessFactory, listView.Boxes).Import(sender, e);
        }

        void ListView_EditClicked(object sender, EventArgs e)
        {
            if (listView.SelectedBox != null)
            {
                IRegistrationEditView registrationEditView = viewFactory.GetRegistrationEditView();
                // The controller is not kept in a field; it is created before Entity and the
                // selected box are set on the view.
                new RegistrationEditViewController(registrationEditView, shell, dataAccessFactory, exhibition);
                registrationEditView.Entity = listView.SelectedBox.Registration;
                registrationEditView.SetSelectedBox(listView.SelectedBox);
                registrationEditView.SelectedTabIndex = 0;
                shell.ShowInPopup(registrationEditView);
            }
        }

        void ListView_AssignJudgesClicked(object sender, EventArgs e)
        {
            IAssignJudgesView assignJudgesView = viewFactory.GetAssignJudgesView();
            foreach (Judge judge in exhibition.Judges)
            {
                assignJudgesView.Judges.Add(judge);
            }
            assignJudgesView.OkClicked += new EventHandler(AssignJudgesView_OkClicked);
            shell.ShowInPopup(assignJudgesView);
        }

        void AssignJudgesView_OkClicked(object sender, EventArgs e)
        {
            IAssignJudgesView assignJudgesView = (IAssignJudgesView)sender;
            // Assignment changes the boxes in memory; UpdateJudges then saves the same working
            // set.
            exhibition.AssignJudges(listView.BoxesToWorkWith, assignJudgesView.SelectedJudges);
            dataAccessFactory.GetBoxAccess().UpdateJudges(listView.BoxesToWorkWith);            
        }

        void ListView_BoxExport(object sender, ExportEventArgs<Box> e)
        {
            // Box export always uses a semicolon separator.
            new BoxExporter(e.StreamWriter, e.List, ";").Export();
        }       

        void ListView_AssignBoxNumbersClicked(object sender, EventArgs e)
        {
                IAssignBoxNumbersView assignBoxNumbersView = viewFactory.GetAssignBoxNumbersView();
                assignBoxNumbersView.OkClicked += new System.ComponentModel.CancelEventHandler(AssignBoxNumbersView_OkClicked);
                shell.ShowInPopup(assignBoxNumbersView);
        }

        void AssignBoxNumbersView_OkClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            IAssignBoxNumbersView assignBoxNumbersView = (IAssignBoxNumbersView)sender;
            // If any box already has a number, the user must confirm; declining cancels the event
            // and nothing is assigned.
            if (listView.BoxesToWorkWith.Any(b => b.Number.HasValue) && !shell.ShowConfirmation(Translator.Instance.Captions["overRideDisplayedBoxNumbers"]))
            {
                e.Cancel = true;
            }
            if (!e.Cancel)
            {
                // The new numbers run from FirstNumberToAssign for as many boxes as are selected:
                // a first number of 100 with 5 boxes gives 100 to 104.
                int numberOfBoxesToAssign = listView.BoxesToWorkWith.Count();
                List<Registration> registrationList = new List<Registration>();
                dataAccessFactory.GetRegistrationAccess().FillRegistrationsByExhibition(registrationList, exhibition);
                // Registrations are reloaded to see every box of the exhibition. Any numbered box
                // in that range outside the selection blocks the assignment with an error and
                // cancels the event.
                if (registrationList.SelectMany(r => r.Boxes).ToList()
                    .Where(b => b.Number != null && b.Number >= assignBoxNumbersView.FirstNumberToAssign && b.Number <= (assignBoxNumbersView.FirstNumberToAssign + numberOfBoxesToAssign - 1))
                    .Except(listView.BoxesToWorkWith)
                    .Any()
                    )
                {
                    shell.ShowError(Translator.Instance.Captions["assignBoxNumbersError"]);
                    e.Cancel = true;
                    return;
                }
                // Numbering is done on the in-memory boxes in the chosen sort mode, then
                // UpdateBoxNumbers saves them.
                exhibition.AssignBoxNumbers(listView.BoxesToWorkWith, assignBoxNumbersView.FirstNumberToAssign, assignBoxNumbersView.AssignationSortMode);
                dataAccessFactory.GetBoxAccess().UpdateBoxNumbers(listView.BoxesToWorkWith);
            }
        }
    }
}
