/*
 * Builds a statistics report for one exhibition from the filters chosen in this WPF control and
 * shows it in a Telerik report viewer. Pressing refresh calls GetReportData, which walks GetBoxes
 * to collect animals and has AddRow write one DataTable row per animal, or one per animal and
 * organization when the first grouping level is organization. While the rows are written,
 * GetColumnForRating adds a column for each rating bucket and records it in
 * ratingDistributionColumns, which the refresh handler then passes to the report along with groups
 * and labels. Exhibition must be set before the control loads, and FirstTimeExhibitorIds before a
 * refresh. In every combo box the code treats index 0 as no filter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Wellatix.Klex.Client.ExhibitionManagement.StatisticsManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Reports;
using Telerik.Windows.Controls;

namespace Wellatix.Klex.UI.Wpf
{
    public partial class Statistics : IStatisticsView
    {
        /// <summary>
        /// Bound as the language combo box's ItemsSource, so languages added through
        /// AddReportLanguage appear in the list.
        /// </summary>
        private readonly ObservableCollection<Language> languages;

        /// <summary>
        /// Created on the first refresh and reused on later ones, with Reset clearing it each time.
        /// </summary>
        private StatisticsReport report;
        private Judge selectedJudge;
        private DefaultCompetition selectedCompetition;
        /// <summary>
        /// The translated word for mixed registrations in the chosen report language, read in
        /// GetReportData before any row is written.
        /// </summary>
        private string mixedText;
        /// <summary>
        /// Rating bucket columns in the order GetColumnForRating first met them. It is cleared
        /// before each table is built and read afterwards to configure the report.
        /// </summary>
        private List<DataColumn> ratingDistributionColumns;
        /// <summary>
        /// Built from FirstTimeExhibitorIds on each GetReportData call so AddRow can look up
        /// exhibitor ids quickly.
        /// </summary>
        private HashSet<Guid> firstTimeExhibitorIds;

        public Statistics()
        {
            InitializeComponent();

            reportViewer.TextResources = new ReportViewerTextResources(Translator.Instance.Captions);

            this.languages = new ObservableCollection<Language>();

            this.languageComboBox.ItemsSource = this.languages;

            this.ratingDistributionColumns = new List<DataColumn>();
        }

        public Exhibition Exhibition { get; set; }

        /// <summary>
        /// Appends to the collection the language combo box shows, so a language is selectable once
        /// added.
        /// </summary>
        public void AddReportLanguage(Language language)
        {
            this.languages.Add(language);
        }

        /// <summary>
        /// Copied into a HashSet on every refresh, so it must not be null at that point.
        /// </summary>
        public IEnumerable<Guid> FirstTimeExhibitorIds { get; set; }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Every list below is filled from the exhibition, so loading without it fails at once.
            if (this.Exhibition == null)
            {
                throw new InvalidOperationException("The exhibition must be set before the Statistics control is displayed.");
            }

            // Standards are those of the exhibition's default competitions, each listed once and
            // ordered by Sort.
            this.standardCollectionContainer.Collection =
                this.Exhibition.Competitions.OfType<DefaultCompetition>()
                    .Select(c => c.Standard)
                    .Distinct()
                    .OrderBy(s => s.Sort);
            this.standardComboBox.SelectedIndex = 0;

            this.organizationCollectionContainer.Collection = this.Exhibition.RegistrationOrganizations;
            this.organizationComboBox.SelectedIndex = 0;

            this.languageComboBox.SelectedIndex = 0;
        }

        private void StandardComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no standard chosen, all default competitions are offered. With a standard
            // chosen, only that standard's competitions are. Judges are listed in full, by name,
            // in both cases.
            if (this.standardComboBox.SelectedIndex == 0)
            {
                this.competitionCollectionContainer.Collection = this.Exhibition.Competitions
                    .OfType<DefaultCompetition>()
                    .OrderBy(c => c.Name);
                this.judgeCollectionContainer.Collection = this.Exhibition.Judges
                    .OrderBy(j => j.FullName);
            }
            else
            {
                // Index 0 is not a standard, so this cast runs only for a real selection.
                var selectedStandard = (AnimalStandard) this.standardComboBox.SelectedItem;

                this.competitionCollectionContainer.Collection = this.Exhibition.Competitions
                    .OfType<DefaultCompetition>()
                    .Where(c => c.Standard.Equals(selectedStandard))
                    .OrderBy(c => c.Name);
                this.judgeCollectionContainer.Collection = this.Exhibition.Judges
                    .OrderBy(j => j.FullName);
            }

            // Resets both dependent filters to no filter, so a competition from the previous
            // standard cannot stay selected.
            this.competitionComboBox.SelectedIndex = 0;
            this.judgeComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Filters the exhibition's registrations with the current combo box choices, then returns
        /// their boxes, lazily. A chosen competition takes precedence over the standard filter.
        /// Otherwise a chosen standard limits registrations to units of that standard.
        /// Registrations are ordered by their default comparer.
        /// </summary>
        private IEnumerable<Box> GetBoxes()
        {
            IEnumerable<Registration> registrations;

            if (this.competitionComboBox.SelectedIndex != 0)
            {
                registrations = ((DefaultCompetition) this.competitionComboBox.SelectedItem).RegistrationCompetitions
                    .Select(rc => rc.Registration)
                    .OrderBy(r => r);
            }
            else if (this.standardComboBox.SelectedIndex != 0)
            {
                var selectedStandard = (AnimalStandard) this.standardComboBox.SelectedItem;

                registrations = this.Exhibition.Registrations
                    .Where(r => r.Unit.Standard.Equals(selectedStandard))
                    .OrderBy(r => r);
            }
            else
            {
                registrations = this.Exhibition.Registrations.OrderBy(r => r);
            }

            // The organization filter keeps registrations whose individual belongs to the chosen
            // organization.
            if (this.organizationComboBox.SelectedIndex != 0)
            {
                var selectedOrganization = (Organization) this.organizationComboBox.SelectedItem;
                registrations = registrations.Where(r => r.Individual.Organizations.Contains(selectedOrganization))
                    .OrderBy(r => r);
            }

            IEnumerable<Box> boxes;
            // With a judge chosen, only that judge's boxes are kept, so registrations with no
            // matching box contribute nothing.
            if (this.judgeComboBox.SelectedIndex != 0)
            {
                var selectedJudge = (Judge) this.judgeComboBox.SelectedItem;
                boxes = registrations
                    .SelectMany(r => r.Boxes.Where(b => selectedJudge.Equals(b.Judge)));
            }
            else
            {
                boxes = registrations
                    .SelectMany(r => r.Boxes);
            }
            return boxes;
        }

        private DataTable GetReportData()
        {
            var language = (Language) this.languageComboBox.SelectedItem;
            // Rebuilt on each call so the ids passed in for this refresh are the ones AddRow
            // checks.
            this.firstTimeExhibitorIds = new HashSet<Guid>(FirstTimeExhibitorIds);

            var table = this.CreateTable();

            var animals = this.GetBoxes()
                .SelectMany(b => b.Animals);

            // Looked up once per refresh and reused by every mixed registration's row.
            this.mixedText = Translator.Instance.Captions["mixed", language.Id];

            // AddRow reads this field. Null makes it count awards from every competition of a
            // registration.
            if (this.competitionComboBox.SelectedIndex == 0)
            {
                this.selectedCompetition = null;
            }
            else
            {
                this.selectedCompetition = (DefaultCompetition) this.competitionComboBox.SelectedItem;
            }

            foreach (var animal in animals)
            {
                // Index 1 groups the report by organization. An animal without organizations gets
                // one row with no organization. An animal in three organizations gets three rows,
                // so it is counted in each of those groups.
                if (this.firstLevelComboBox.SelectedIndex == 1)
                {
                    if (animal.Box.Registration.Individual.Organizations == null ||
                        animal.Box.Registration.Individual.Organizations.Count == 0)
                    {
                        this.AddRow(table, animal, null, language.Id);
                    }
                    else
                    {
                        foreach (Organization organization in animal.Box.Registration.Individual.Organizations)
                        {
                            this.AddRow(table, animal, organization, language.Id);
                        }
                    }
                }
                else
                {
                    this.AddRow(table, animal, null, language.Id);
                }
            }

            return table;
        }

        private bool IsRated(Animal animal)
        {
            return (animal.Judgement != null) &&
                   animal.Status == AnimalStatus.Valid;
        }

        private void AddRow(DataTable table, Animal animal, Organization organization, string languageId)
        {
            // Columns left unset stay DBNull, so a row carries ids only for the categories the
            // animal belongs to.
            DataRow row = table.NewRow();

            row["RegisteredAnimalId"] = animal.Id;
            row["IsRegisteredAnimal"] = 1;

            // NotPresent animals count as registered but not as present.
            if (animal.Status != AnimalStatus.NotPresent)
            {
                row["PresentAnimalId"] = animal.Id;
                row["IsPresentAnimal"] = 1;
            }

            // An animal is rated only when it has a judgement and its status is Valid.
            if (this.IsRated(animal))
            {
                row["RatedAnimalId"] = animal.Id;
                row["IsRatedAnimal"] = 1;
            }

            // The individual id is stored for every row. FirstTimeIndividualId gets the same id
            // only when the registration's exhibitor id is in the first-time set.
            var individualId = animal.Box.Registration.Individual.Id;

            row["IndividualId"] = individualId;

            if (this.firstTimeExhibitorIds.Contains(animal.Box.Registration.Exhibitor.Id))
            {
                row["FirstTimeIndividualId"] = individualId;
            }

            row["RegistrationId"] = animal.Box.Registration.Id;

            // SingleOrDefault throws if a breed has more than one caption for the language. With
            // none, the breed name is empty.
            var breedNameCaption =
                animal.Box.Registration.Breed.NameCaptions.SingleOrDefault(c => c.LanguageId == languageId);
            var breedName = breedNameCaption == null ? String.Empty : breedNameCaption.Text;
            row["Breed"] = breedName;

            // Standards with a color level label rows by breed and color. Other standards use the
            // registration node's own caption.
            if (animal.Box.Registration.Unit.Standard.HasColorLevel)
            {
                // Mixed registrations get the breed followed by the mixed word, and no reference
                // rating.
                if (animal.Box.Registration.IsMixed)
                {
                    row["BreedColor"] = String.Format("{0} {1}", breedName, this.mixedText);
                }
                else
                {
                    string colorName;
                    // If the node's parent has exactly one child, the parent's caption alone is
                    // the label, without the breed prefix. If that caption is missing, BreedColor
                    // stays DBNull.
                    if (animal.Box.Registration.Node.Parent.Children.Count == 1)
                    {
                        var colorCaption =
                            animal.Box.Registration.Node.Parent.NameCaptions.SingleOrDefault(
                                c => c.LanguageId == languageId);

                        if (colorCaption != null)
                        {
                            row["BreedColor"] = colorCaption.Text;
                        }
                    }
                    else
                    {
                        // With several siblings the label is "breed color". A missing color
                        // caption leaves the breed followed by a space.
                        var colorCaption = animal.Box.Registration.Node.NameCaptions.SingleOrDefault(
                            c => c.LanguageId == languageId);
                        colorName = colorCaption == null ? String.Empty : colorCaption.Text;
                        row["BreedColor"] = String.Format("{0} {1}", breedName, colorName);
                    }

                    // The reference rating is taken from the registration's node, but only used
                    // when the box node's standard has reference ratings enabled.
                    double? referenceRating = animal.Box.Registration.Node.ReferenceRating;
                    if (referenceRating.HasValue && animal.Box.Node.Standard.HasReferenceRating)
                    {
                        row["ReferenceRating"] = animal.Box.Registration.Node.ReferenceRating.Value;
                    }
                }
            }
            else
            {
                var nameCaption =
                    animal.Box.Registration.Node.NameCaptions.SingleOrDefault(c => c.LanguageId == languageId);
                if (nameCaption != null)
                {
                    row["BreedColor"] = nameCaption.Text;
                }
            }

            // Without an organization, both organization columns stay DBNull, which happens for
            // every row unless grouping is by organization.
            if (organization != null)
            {
                row["OrganizationId"] = organization.Id;
                row["OrganizationName"] = organization.Name;
            }

            row["StandardId"] = animal.Box.Registration.Unit.Standard.Id;
            var standardNameCaption =
                animal.Box.Registration.Unit.Standard.NameCaptions.SingleOrDefault(c => c.LanguageId == languageId);
            if (standardNameCaption != null)
            {
                row["StandardName"] = standardNameCaption.Text;
            }

            // Only rated animals get a numeric rating, so unrated ones are left out of any rating
            // values the report takes from this column.
            if (this.IsRated(animal))
            {
                row["NumericRating"] = animal.Judgement.Value;

                // Each rated animal puts 1 in the column of its rating bucket. That column is
                // created on first use, and earlier rows hold DBNull there.
                if (this.ratingDistributionCheckBox.IsChecked == true)
                {
                    row[this.GetColumnForRating(animal.Judgement.Value, table)] = 1;
                }
            }

            if (animal.Box.Judge != null)
            {
                row["JudgeId"] = animal.Box.Judge.Id;
                row["JudgeName"] = animal.Box.Judge.FullName;
            }

            // Only default registration competitions are considered, and only the selected one
            // when a competition is chosen.
            foreach (var registrationCompetition in animal.Box.Registration.Competitions.OfType<DefaultRegistrationCompetition>())
            {
                if (this.selectedCompetition == null || this.selectedCompetition.Equals(registrationCompetition.Competition))
                {
                    if (registrationCompetition.Award != null)
                    {
                        // The registration id, not a flag, is written, and only Gold, Silver and
                        // Bronze are mapped. Any other award value leaves the row unchanged.
                        switch (registrationCompetition.Award.Value)
                        {
                            case Award.Gold:
                                row["GoldRegistrationId"] = animal.Box.Registration.Id;
                                break;

                            case Award.Silver:
                                row["SilverRegistrationId"] = animal.Box.Registration.Id;
                                break;

                            case Award.Bronze:
                                row["BronzeRegistrationId"] = animal.Box.Registration.Id;
                                break;
                        }
                    }
                }
            }

            table.Rows.Add(row);
        }

        /// <summary>
        /// Returns the bucket column for a rating, adding an int column to the table and recording
        /// it in ratingDistributionColumns the first time that bucket appears. The recorded order
        /// is the order in which buckets are met, not sorted.
        /// </summary>
        private DataColumn GetColumnForRating(double rating, DataTable table)
        {
            var columnName = this.GetRatingColumnName(rating);
            DataColumn column;

            if (table.Columns.Contains(columnName))
            {
                column = table.Columns[columnName];
            }
            else
            {
                column = table.Columns.Add(columnName, typeof(int));
                this.ratingDistributionColumns.Add(column);
            }

            return column;
        }

        /// <summary>
        /// Maps a rating to a half-point bucket named "r" plus ten times its upper bound. For
        /// example, 93 gives r930, 93.3 and 93.5 give r935, and 93.7 gives r940.
        /// </summary>
        private string GetRatingColumnName(double rating)
        {
            var integral = Math.Floor(rating);
            var decimals = rating - integral;

            string columnName;
            // Whole ratings use their own value. Fractions up to one half round up to the half
            // point, and larger fractions round up to the next whole point.
            if (decimals == 0)
            {
                columnName = "r" + (10*rating).ToString("F0");
            }
            else
            {
                columnName = decimals <= 0.5
                    ? "r" + (10*integral + 5).ToString("F0")
                    : "r" + (10*integral + 10).ToString("F0");
            }

            return columnName;
        }

        /// <summary>
        /// Fixed schema for the report rows. Rating bucket columns are added later by
        /// GetColumnForRating. Id columns let the same animal, individual or registration appear on
        /// several rows.
        /// </summary>
        private DataTable CreateTable()
        {
            return new DataTable
            {
                Columns =
                {
                    {"RegisteredAnimalId", typeof (int)},
                    {"PresentAnimalId", typeof (int)},
                    {"RatedAnimalId", typeof (int)},
                    {"IsRegisteredAnimal", typeof (int)},
                    {"IsPresentAnimal", typeof (int)},
                    {"IsRatedAnimal", typeof (int)},

                    {"IndividualId", typeof (Guid)},
                    {"FirstTimeIndividualId", typeof (Guid)},

                    {"Breed", typeof(string)},
                    {"BreedColor", typeof(string)},

                    {"OrganizationId", typeof (Guid)},
                    {"OrganizationName", typeof (string)},

                    {"StandardId", typeof(Guid)},
                    {"StandardName", typeof(string)},
                    {"JudgeId", typeof(Guid)},
                    {"JudgeName", typeof(string)},

                    {"ReferenceRating", typeof(double)},

                    {"NumericRating", typeof(double)},

                    {"RegistrationId", typeof(Guid)},

                    {"GoldRegistrationId", typeof(Guid)},
                    {"SilverRegistrationId", typeof(Guid)},
                    {"BronzeRegistrationId", typeof(Guid)}
                }
            };
        }

        /// <summary>
        /// Returns a predicate that accepts every box when no judge is chosen, and otherwise only
        /// boxes whose judge equals the chosen one.
        /// </summary>
        private Func<Box, bool> GetBoxFilter()
        {
            if (this.selectedJudge == null)
            {
                return b => true;
            }

            return b => b.Judge != null && b.Judge.Equals(this.selectedJudge);
        }

        /// <summary>
        /// The "as" cast turns the index 0 entry, which is not a Judge, into null, which clears the
        /// judge choice.
        /// </summary>
        private void JudgeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.selectedJudge = this.judgeComboBox.SelectedItem as Judge;
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // The report and its source are created once. Later refreshes rebuild data and layout
            // on the same instance.
            if (this.report == null)
            {
                this.report = new StatisticsReport();
                this.reportViewer.ReportSource = new Telerik.Reporting.InstanceReportSource
                {
                    ReportDocument = this.report
                };
            }

            // Must run before GetReportData, because building the table refills this list with the
            // buckets found in the new data.
            this.ratingDistributionColumns.Clear();

            this.report.Reset();
            this.report.DataSource = this.GetReportData();

            // The report's bucket list is emptied every time, so with the check box off no
            // distribution columns carry over from an earlier refresh.
            this.report.RatingDistributionColumns.Clear();

            if (this.ratingDistributionCheckBox.IsChecked == true)
            {
                foreach (var column in this.ratingDistributionColumns)
                {
                    this.report.RatingDistributionColumns.Add(column);
                }
            }

            // Index 1 groups first by organization and index 2 by judge. Index 0 adds no
            // first-level group.
            if (this.firstLevelComboBox.SelectedIndex == 1)
            {
                this.report.AddOrganizationGroup();
            }
            else if (this.firstLevelComboBox.SelectedIndex == 2)
            {
                this.report.AddJudgeGroup();
            }

            // Index 0 groups by standard alone. Index 1 adds breed groups. Any other index adds
            // breed and color groups. The first two argument values differ only in the flag passed
            // to AddStandardGroup.
            if (this.secondLevelComboBox.SelectedIndex == 0)
            {
                this.report.AddStandardGroup(false);
            }
            else if (this.secondLevelComboBox.SelectedIndex == 1)
            {
                this.report.AddStandardGroup(true);
                this.report.AddBreedGroup();
            }
            else
            {
                this.report.AddStandardGroup(true);
                this.report.AddBreedColorGroup();
            }

            // Award percent columns follow the award distribution check box.
            this.report.HasAwardPercentColumns = this.awardDistributionCheckBox.IsChecked == true;

            // Labels and groups are set up after the data and columns are assigned, and InitGroups
            // runs before the viewer refreshes.
            this.SetReportLabels();
            this.report.InitGroups();
            this.reportViewer.RefreshReport();
        }

        private void SetReportLabels()
        {
            var captions = Translator.Instance.Captions;
            var language = (Language) this.languageComboBox.SelectedItem;

            // The first column header reads standard only for the standard-only level. Both breed
            // levels use the breed caption.
            this.report.FirstHeader = this.secondLevelComboBox.SelectedIndex == 0
                ? captions["standard", language.Id]
                : captions["breed", language.Id];

            this.report.ExhibitorCountHeader = captions["totalExhibitors", language.Id];
            this.report.FirstTimeExhibitorCountHeader = captions["newExhibitors", language.Id];
            this.report.RegisteredAnimalsCountHeader = captions["registeredAnimals", language.Id];
            this.report.PresentAnimalsCountHeader = captions["exhibitedAnimals", language.Id];
            this.report.RatedAnimalsCountHeader = captions["ratedAnimals", language.Id];

            this.report.ReferenceRatingHeader = captions["referenceRating", language.Id];
            this.report.AverateRatingHeader = captions["averageRating", language.Id];

            this.report.GoldHeader = captions["goldShort", language.Id];
            this.report.SilverHeader = captions["silverShort", language.Id];
            this.report.BronzeHeader = captions["bronzeShort", language.Id];
        }
    }
}
