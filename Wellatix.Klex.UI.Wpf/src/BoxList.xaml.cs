/*
 * Code-behind for a box list view: boxes are shown in a grid sorted by number and can be filtered
 * to one competition, and the grid's current rows feed the printed reports and the exports. Button
 * clicks for assigning numbers, assigning judges, editing, printing labels, exporting, importing
 * and backing up are passed on as events, so subscribers do the real work. Export handlers get an
 * open writer for a file the user chose here, and the rating import hands subscribers an already
 * loaded XML document. The grid is the shared state: Boxes is its full source, and BoxesToWorkWith
 * is what it currently shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.ExhibitionManagement.BoxManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Microsoft.Win32;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using System.Xml;
using System.Diagnostics;
using System.Text;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// Interaction logic for BoxList.xaml
    /// </summary>
    public partial class BoxList : IBoxListView
    {
        /// <summary>
        /// Built once in the constructor so that a row double-click can raise EditClicked through
        /// the same command object.
        /// </summary>
        private readonly ICommand editCommand;

        public BoxList()
        {
            // Must run first, because the grid, column, combo box and collection container fields
            // used below are created by it.
            this.InitializeComponent();

            // Default sort by box number, so the grid and BoxesToWorkWith list boxes in number
            // order unless the user re-sorts.
            this.boxGrid.SortDescriptors.Add(new SortDescriptor { Member = nameof(Box.Number) });
            this.editCommand = new ItemCommand(() => this.OnEditClicked(), this.boxGrid);
            // Competitions casts this collection, so it must hold an
            // ICollection<DefaultCompetition> before anyone reads that property and fills the
            // combo box from it.
            this.competitionCollectionContainer.Collection = new ObservableCollection<DefaultCompetition>();
        }

        public event EventHandler AssignBoxNumbersClicked;

        public event EventHandler AssignJudgesClicked;

        public event EventHandler EditClicked;

        public event EventHandler PrintLabelsClicked;

        public event EventHandler<ExportEventArgs<Box>> BoxExport;

        /// <summary>
        /// The writer belongs to the caller, which disposes it as soon as this returns, so handlers
        /// must finish writing synchronously.
        /// </summary>
        private void OnBoxExport(StreamWriter streamWriter, IEnumerable<Box> boxesList)
        {
            this.BoxExport?.Invoke(this, new ExportEventArgs<Box>(streamWriter, boxesList));
        }

        private void OnEditClicked()
        {
            EditClicked?.Invoke(this, EventArgs.Empty);
        }

        private void OnPrintLabelsClicked()
        {
            PrintLabelsClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unfiltered source list; the getter's cast throws if ItemsSource was set to something
        /// that is not an IList&lt;Box&gt;.
        /// </summary>
        public IList<Box> Boxes
        {
            get => (IList<Box>)this.boxGrid.ItemsSource;
            set => this.boxGrid.ItemsSource = value;
        }

        public Box SelectedBox
        {
            get => (Box)this.boxGrid.SelectedItem;
            set => this.boxGrid.SelectedItem = value;
        }

        public bool CanAssignBoxNumber
        {
            get => this.assignBoxNumbersButton.IsEnabled;
            set => this.assignBoxNumbersButton.IsEnabled = value;
        }

        /// <summary>
        /// Uses the grid's current items, so the competition filter and the user's sort apply;
        /// every report and export here works on this view rather than on Boxes.
        /// </summary>
        public IEnumerable<Box> BoxesToWorkWith => boxGrid.Items.Cast<Box>();

        public ICollection<DefaultCompetition> Competitions => (ICollection<DefaultCompetition>)this.competitionCollectionContainer.Collection;

        public DefaultCompetition SelectedCompetition
        {
            // Yields null both when nothing is selected and when the selected item is not a
            // DefaultCompetition.
            get => competitionComboBox.SelectedItem as DefaultCompetition;
            set => competitionComboBox.SelectedItem = value;
        }

        public void SetCategoryColumnVisibility(bool isVisible)
        {
            this.categoryColumn.IsVisible = isVisible;
        }

        public void SetColorColumnVisibility(bool isVisible)
        {
            this.colorColumn.IsVisible = isVisible;
        }

        public void SetBreedSizeColumnVisibility(bool isVisible)
        {
            this.breedSizeColumn.IsVisible = isVisible;
        }

        public void SetSubGroupColumnVisibility(bool isVisible)
        {
            this.subGroupColumn.IsVisible = isVisible;
        }

        private void OnAssignBoxNumbersClicked()
        {
            AssignBoxNumbersClicked?.Invoke(this, EventArgs.Empty);
        }

        private void OnAssignJudgesClicked()
        {
            AssignJudgesClicked?.Invoke(this, EventArgs.Empty);
        }

        private void AssignBoxNumberButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.OnAssignBoxNumbersClicked();
        }

        private void PrintOrderListButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A registration can own several boxes, so each one is added only once, in order of
            // first appearance: boxes 1 and 2 of registration A and box 3 of B give the list [A,
            // B].
            var registrations = new List<Registration>();
            foreach (var box in this.BoxesToWorkWith.ToList())
            {
                if (!registrations.Contains(box.Registration))
                {
                    registrations.Add(box.Registration);
                }
            }

            var report = new Reports.BoxOrderList
            {
                DataSource = registrations
            };

            var captions = Translator.Instance.Captions;
            report.TitleLabel = captions["usedBoxes"];
            report.BoxTypeLabel = captions["boxType"];
            report. MassLabel = captions["mass"];
            report.CommentLabel = captions["comment"];
            report.SmallAnimalSwiss = captions["smallAnimalsSwiss"];
            report.HeaderTitleLabel = captions["usedBoxes"];
            // The printed date is day first with the full month name, formatted with the current
            // culture.
            report.DateLabel = DateTime.Now.ToString("d. MMMM yyyy");
            report.PageLabel = captions["page"];
            report.FromLabel = captions["from"];

            var reportWindow = new ReportWindow
            {
                Report = report
            };

            reportWindow.Show();
        }

        private void PrintBoxListButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var report = new Reports.BoxList(this.BoxesToWorkWith.ToList())
            {
                TitleLabel = Translator.Instance.Captions["boxList"],
                HeaderTitleLabel = Translator.Instance.Captions["boxList"],
                SmallAnimalSwiss = Translator.Instance.Captions["smallAnimalsSwiss"],
                NumberShortLabel = Translator.Instance.Captions["numberShort"],
                RegistrationShortLabel = Translator.Instance.Captions["registrationNumberShort2"],
                UnitLabel = Translator.Instance.Captions["unit"],
                BreedLabel = Translator.Instance.Captions["breed"],
                ColorLabel = Translator.Instance.Captions["color"],
                JudgeLabel = Translator.Instance.Captions["judge"],
                RatedLabel = Translator.Instance.Captions["ratedShort"],
                DateLabel = DateTime.Now.ToString("d. MMMM yyyy"),
                PageLabel = Translator.Instance.Captions["page"],
                FromLabel = Translator.Instance.Captions["from"]
            };

            var reportWindow = new ReportWindow
            {
                Report = report
            };

            reportWindow.Show();
        }

        private void PrintLabelsButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.OnPrintLabelsClicked();
        }

        private void CaptureRatingButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Rating entry no longer happens in this view; the button only shows a message.
            System.Windows.MessageBox.Show(Translator.Instance["ratingEntryMoved"]);
        }

        private void AssignJudgeButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.OnAssignJudgesClicked();
        }

        private void printControlListButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Animals of all visible boxes are flattened box by box, in grid order, with no
            // de-duplication.
            List<Animal> animalList = new List<Animal>();

            foreach (var box in this.BoxesToWorkWith)
            {
                foreach (var animal in box.Animals)
                {
                    animalList.Add(animal);
                }
            }

            var report = new Reports.ControlList
            {
                DataSource = animalList,
                TitleLabel = Translator.Instance.Captions["arrivalControlList"],
                HeaderTitleLabel = Translator.Instance.Captions["arrivalControlList"],
                SmallAnimalSwiss = Translator.Instance.Captions["smallAnimalsSwiss"],
                BoxNumberLabel = Translator.Instance.Captions["boxNumberShort"],
                RegistrationShortLabel = Translator.Instance.Captions["registrationNumberShort2"],
                StandardLabel = Translator.Instance.Captions["standard"],
                UnitLabel = Translator.Instance.Captions["unit"],
                BreedLabel = Translator.Instance.Captions["breed"],
                WeightLabel = Translator.Instance.Captions["weightAndComment"],
                DateLabel = DateTime.Now.ToString("d. MMMM yyyy"),
                PageLabel = Translator.Instance.Captions["page"],
                FromLabel = Translator.Instance.Captions["from"]
            };

            var reportWindow = new ReportWindow
            {
                Report = report
            };

            reportWindow.Show();
        }

        private void BoxGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The element that was clicked is passed on, together with the edit command, so the
            // helper can act on the row under the mouse.
            GridViewHelper.HandleRowDoubleClick((System.Windows.DependencyObject)e.OriginalSource, this.editCommand);
        }

        private void ExportAnimalRatingButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveFileDialog saveDlg = new SaveFileDialog();

            saveDlg.Title = Translator.Instance.Captions["exportBoxRating"];
            saveDlg.FileName = Translator.Instance.Captions["ratings"];
            saveDlg.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            saveDlg.FilterIndex = 1;
            saveDlg.RestoreDirectory = true;

            if (saveDlg.ShowDialog() == true)
            {
                string filePath = saveDlg.FileName;

                // Same filtered and sorted rows as BoxesToWorkWith.
                List<Box> boxList = boxGrid.Items.Cast<Box>().ToList();

                // The target file is opened here with UTF-8, and the writer goes to subscribers,
                // who write the rating XML.
                XmlTextWriter xmlTextWriter = new XmlTextWriter(filePath, System.Text.Encoding.UTF8);

                this.OnAnimalRatingExport(xmlTextWriter, boxList);
            }
        }

        public event EventHandler<XMLExportEventArgs<Box>> AnimalRatingExport;

        private void OnAnimalRatingExport(XmlTextWriter xmlTextWriter, List<Box> boxList)
        {
            AnimalRatingExport?.Invoke(this, new XMLExportEventArgs<Box>(xmlTextWriter, boxList));
        }

        private void ImportAnimalRatingButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Offers a backup first, with Yes as the default button; the import goes on whether or
            // not a backup is made or succeeds.
            if (System.Windows.MessageBox.Show(Translator.Instance.Captions["msgBoxTextDoBackupBeforeImport"], Translator.Instance.Captions["msgBoxCaptionDoBackupBeforeImport"], System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.Yes) == System.Windows.MessageBoxResult.Yes)
            {
                OnDatabaseBackup();
            }

            OpenFileDialog openDlg = new OpenFileDialog();

            openDlg.Title = Translator.Instance.Captions["importBoxRating"];
            openDlg.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";

            if (openDlg.ShowDialog() == true)
            {
                string filePath = openDlg.FileName;

                // If the chosen file has vanished, the value returned by Logger.LogError becomes
                // the message of the exception thrown.
                if (File.Exists(filePath))
                {
                    this.LoadAnimals(filePath);
                }
                else
                {
                    throw new FileNotFoundException(Logger.LogError("Die Datei {0} konnte beim Import von Bewertungen nicht gefunden werden.", filePath));
                }
            }
        }

        private void LoadAnimals(string filePath)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // file.
            xmlDocument.XmlResolver = null;
            try
            {
                // Any exception from parsing or from the import handlers ends in the same
                // invalid-file message, so handler failures are reported as a bad file too.
                xmlDocument.Load(filePath);
                this.OnAnimalImport(xmlDocument);
            }
            catch (Exception)
            {
                Shell.Current.ShowError(Translator.Instance.Captions["invalidFileType"]);
            }
        }

        public event EventHandler<DataEventArgs> AnimalRatingImport;

        private void OnAnimalImport(XmlDocument xmlDocument)
        {
            AnimalRatingImport?.Invoke(this, new DataEventArgs(xmlDocument));
        }

        private void CsvExportButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var captions = Translator.Instance.Captions;

            var saveDlg = new SaveFileDialog
            {
                Title = captions["csvExport"],
                FileName = captions["boxes"],
                Filter = "csv files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1,
                RestoreDirectory = true
            };

            if (saveDlg.ShowDialog() == true)
            {
                var filePath = saveDlg.FileName;

                var boxList = this.BoxesToWorkWith.ToList();

                // Overwrites any existing file and writes Windows-1252; the writer is disposed
                // after the export handlers return.
                using (var streamWriter = new StreamWriter(filePath, false, Encoding.GetEncoding(1252)))
                {
                    this.OnBoxExport(streamWriter, boxList);
                }
            }
        }

        public event EventHandler<GenericDataEventArgs<string>> DatabaseBackup;

        protected virtual void OnDatabaseBackup()
        {
            // The suggested backup name comes from the first box in the unfiltered list; with no
            // boxes, or with a missing registration or exhibition, it is an empty string.
            string filePath =
                BackupRestoreWindow.ShowSaveFileCreateBackupDialog(this.Boxes.FirstOrDefault()?.Registration?.Exhibition?.Name ?? "");

            // An empty or whitespace path means the dialog was cancelled, and no backup event is
            // raised.
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                DatabaseBackup?.Invoke(this, new GenericDataEventArgs<string>(filePath));
            }
        }

        #region Competition

        private void CompetitionComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Clearing first makes a new selection replace the old filter, and a null selection
            // leaves every box visible.
            this.boxGrid.FilterDescriptors.Clear();
            if (this.SelectedCompetition != null)
            {
                // A box stays visible when its registration has at least one
                // DefaultRegistrationCompetition whose Competition equals the selected one; other
                // competition entry types are ignored.
                var filter = new FilterDescriptor<Box>
                {
                    FilteringExpression = b => b.Registration.Competitions.OfType<DefaultRegistrationCompetition>().Any(rc => rc.Competition == this.SelectedCompetition)
                };
                this.boxGrid.FilterDescriptors.Add(filter);
            }
            
        }

        #endregion

        private void OpenRegistrationInBrowserButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The button sits inside a grid row, so its DataContext is that row's Box; the cast
            // throws for any other context.
            Registration registration = ((Box)((Button)sender).DataContext).Registration;
            // The URL template receives the exhibition id as argument 0 and the registration id as
            // argument 1.
            Process.Start(new ProcessStartInfo(string.Format(AppSettings.RegistrationUrlTemplate, registration.Exhibition.Id, registration.Id)));
        }
    }

}
