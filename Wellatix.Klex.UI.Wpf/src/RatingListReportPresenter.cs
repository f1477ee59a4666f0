/*
 * Builds a CarrierList report over a set of animals, fills its labels from the translator's
 * captions and opens it in a new report window. The two public entry points differ only in whether
 * the gender column is shown.
 */
using System.Collections.Generic;
using System.Linq;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Reports;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// Presenter for the rating list report
    /// </summary>
    public class RatingListReportPresenter
    {
        public static void ShowReportWithoutGender(IEnumerable<Animal> animals)
        {
            ShowReport(GetReport(animals, false));
        }

        public static void ShowReportWithGender(IEnumerable<Animal> animals)
        {
            ShowReport(GetReport(animals, true));
        }
        
        /// <summary>
        /// Assigns the animals as the data source and looks up each label by key in the
        /// translator's caption table.
        /// </summary>
        private static CarrierList GetReport(IEnumerable<Animal> animals, bool showGender)
        {
            var report = new CarrierList();
            report.DataSource = animals;
            var captions = Translator.Instance.Captions;
            report.TitleLabel = captions["ratingList"];
            report.StandardLabel = captions["standard"];
            report.CarrierLabel = captions["carrier"];
            report.BoxLabel = captions["box"];
            report.BreedLabel = captions["breed"];
            report.RatingLabel = captions["points"];
            report.SmallAnimalSwiss = captions["smallAnimalsSwiss"];
            report.HeaderTitle = captions["ratingList"];
            // Formatted with the current culture: day without a leading zero, full month name and
            // four-digit year.
            report.DateLabel = System.DateTime.Now.ToString("d. MMMM yyyy");
            report.PageLabel = captions["page"];
            report.From = captions["from"];

            report.GenderLabel = captions["animalGendersColumnHeader"];
            report.ShowGender = showGender;

            report.CategoriesLabel = captions["categories"];
            // The categories column appears only when at least one animal's registration has a
            // non-blank category name; a missing category counts as blank.
            report.ShowCategories = animals.Any(a => !string.IsNullOrWhiteSpace(a.Box.Registration.Category?.CategoryName));

            return report;
        }

        private static void ShowReport(CarrierList report)
        {
            // A new window is created on every call, so repeated calls open separate report
            // windows.
            var window = new ReportWindow();
            window.Report = report;
            window.Show();
        }
    }
}
