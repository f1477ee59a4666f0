/*
 * When the statistics tab is activated, the base activation first sets the content title. It then
 * gets a statistics view from the exhibition view factory and fills it with the open exhibition,
 * an empty set of first-time exhibitor ids and one report language for each supported language.
 * Finally it shows the view in the exhibition shell's content area.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Client.ExhibitionManagement.StatisticsManagement
{
    /// <summary>
    /// Work item behind the statistics tab: hands the view the exhibition and the languages its
    /// report can be printed in.
    /// </summary>
    internal class StatisticsWorkItem : ExhibitionChildWorkItem
    {
        public override object ImageData => ExhibitionWorkItem.ExhibitionShell.StatisticsImageData;

        public override string Caption => Translator.Instance.Captions["statistics"];

        protected override async Task OnActivated()
        {
            await base.OnActivated();
            var statisticsView = ViewFactory.GetStatisticsView();
            statisticsView.Exhibition = ExhibitionWorkItem.Exhibition;
            statisticsView.FirstTimeExhibitorIds = Enumerable.Empty<Guid>();
            var translator = Translator.Instance;
            foreach (var language in translator.SupportedLanguages)
            {
                // The display name is the caption looked up by the language's id, not the
                // language's own name.
                statisticsView.AddReportLanguage(new Language { Id = language.Id, Name = translator.Captions[language.Id] });
            }
            ExhibitionWorkItem.ExhibitionShell.ShowInContentArea(statisticsView);
        }
    }
}
