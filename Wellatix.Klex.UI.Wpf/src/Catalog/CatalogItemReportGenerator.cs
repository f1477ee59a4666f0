/*
 * Builds Telerik reports for catalog items through visitor dispatch. Each Visit overload turns one
 * kind of catalog item into a report, fills its labels and data, and stores it in
 * LastGeneratedReport for the caller to read after the visit. Multi-language labels join
 * translator captions for each configured language id, in order. The registration list is copied
 * once at construction and shared by all visits. Paper size follows the item's A4 flag and, for
 * default ranking lists, its two-column flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Reports.Catalog;
using Telerik.Reporting;

namespace Wellatix.Klex.UI.Wpf.Catalog
{
    internal class CatalogItemReportGenerator : ICatalogItemVisitor
    {
        /// <summary>
        /// Language ids in display order; each multi-language label holds one entry per id, so this
        /// order sets the line order inside labels.
        /// </summary>
        private readonly string[] languageIds;
        private readonly List<Registration> allRegistrations;
        private readonly IImageSource imageSource;

        public CatalogItemReportGenerator(IEnumerable<Registration> registrations, string[] languageIds, IImageSource imageSource)
        {
            this.languageIds = languageIds;
            this.imageSource = imageSource;
            // Copied to a list so the registrations are enumerated once here and every Visit works
            // on the same snapshot.
            this.allRegistrations = registrations.ToList();
        }

        /// <summary>
        /// Every Visit overwrites this, so read it right after a visit, before the next one
        /// replaces it.
        /// </summary>
        public Report LastGeneratedReport { get; private set; }

        public void Visit(DefaultCompetitionRankingListCatalogItem item)
        {
            // Flattens the competitions of all registrations, keeping only
            // DefaultRegistrationCompetition entries; the item then filters and orders them, and
            // ToList materialises the ranking before the report is built from it.
            var registrationCompetitions = allRegistrations.SelectMany(r => r.Competitions.OfType<DefaultRegistrationCompetition>());
            var registrationCompetitionsRanking = item.ApplyFilterAndSorting(registrationCompetitions).ToList();

            PaperSize paperSize = GetPaperSizeOfCatalogItem(item);

            RankingList report = RankingList.Create(item, registrationCompetitionsRanking, paperSize, languageIds, imageSource);
            report.Footer = item.Footer;
            // Uses the single-key indexer here, not the per-language join that the organization
            // ranking list uses for the same caption.
            report.SmallAnimalsSwiss = Translator.Instance.Captions["smallAnimalsSwissCopyRight"];

            LastGeneratedReport = report;
        }

        public void Visit(OrganizationRankingListCatalogItem item)
        {
            var report = new OrganizationRankingList();

            report.Title = item.Title;
            report.Footer = item.Footer;
            report.SmallAnimalsSwiss = GetMultiLanguageCaption("smallAnimalsSwissCopyRight");
            report.IsPageNrVisible = item.IsPageNrOnReport;

            report.AnimalsWithRequiredStatusLabel = GetMultiLanguageCaption("usedShort");
            report.RegisteredLabel = GetMultiLanguageCaption("registeredShort");
            report.CalculatedLabel = GetMultiLanguageCaption("calculated");
            report.NullLabel = GetMultiLanguageCaption("totalNullCount");

            report.OrganizationLabel = GetMultiLanguageCaption("organization");
            report.RankLabel = GetMultiLanguageCaption("rankColumn");
            report.RatingLabel = GetMultiLanguageCaption("points");
            report.MinimalRatedAnimalsLabel = GetMultiLanguageCaption("minimalRatedAnimals");
            report.FixRatedAnimalsLabel = GetMultiLanguageCaption("fixCountedAnimal");
            report.RemainingAnimalsFractionLabel = GetMultiLanguageCaption("restOfCountedAnimals");
            report.Animals = GetMultiLanguageCaption("animals");
            report.BreederLabel = GetMultiLanguageCaption("breeder");
            report.AnimalStatusToCountLabel= GetMultiLanguageCaption("consideredAnimals");
            report.MinimalBreederLabel = GetMultiLanguageCaption("minimalBreederLabel");
            // A direct cast, so it throws InvalidCastException if the item's competition is not an
            // OrganizationCompetition.
            OrganizationCompetition comp = (OrganizationCompetition)item.Competition;
            
            report.BreederCount1 = comp.MinBreederCount;
            report.MinimalRatedAnimalsCount1 = comp.MinRatedAnimalCount;
            report.FixRatedAnimalsCount1 = comp.FixAnimalCount;
            report.RemainingAnimalsFraction1 = (float)comp.RemainingAnimalsFraction;
            report.AnimalStatusToCount1 = GetAnimalStatusToCountText(comp);
            report.StandardLabel1 = GetMultiLanguageCaption(comp.Standard1.NameCaptions);
            // When Standard2 is null, the whole second block of labels stays unset and only the
            // first standard is described.
            report.HasSecondStandard = comp.Standard2 != null;
            if (report.HasSecondStandard)
            {
                report.BreederCount2 = comp.MinBreederCount;
                report.MinimalRatedAnimalsCount2 = comp.MinRatedAnimalCount;
                report.FixRatedAnimalsCount2 = comp.FixAnimalCount;
                report.RemainingAnimalsFraction2 = (float)comp.RemainingAnimalsFraction;
                report.AnimalStatusToCount2 = GetAnimalStatusToCountText(comp);
                report.StandardLabel2 = GetMultiLanguageCaption(comp.Standard2.NameCaptions);

                // Split titles are set only when a second standard exists and a split limit is
                // given. The limit is scaled by 100 for the phrase, so 0.25 becomes 25. Each
                // phrase also receives that standard's name captions, which SubstituteCaptions
                // resolves per language.
                if (comp.RankingListSplitLimit != null)
                {
                    report.RankingListTitleLabel1 = GetMultiLanguageCaptionWithFormat("rankingList1Phrase", comp.RankingListSplitLimit.Value * 100, comp.Standard1.NameCaptions
                           );
                    report.RankingListTitleLabel2 = GetMultiLanguageCaptionWithFormat("rankingList2Phrase", comp.RankingListSplitLimit.Value * 100, comp.Standard2.NameCaptions
                           );
                }
            }

            // GetData must return at least two tables: index 0 for the first standard and index 1
            // for the second. A null or empty table hides its list and clears its source.
            DataTable[] rankingLists = item.GetData();
            DataTable rankingListStandard1 = rankingLists[0];
            if (rankingListStandard1 != null && rankingListStandard1.Rows.Count > 0)
            {
                report.RankingListSource1 = rankingListStandard1;
                report.IsRankingList1Visible = true;
            }
            else
            {
                report.RankingListSource1 = null;
                report.IsRankingList1Visible = false;
            }

            DataTable rankingListStandard2 = rankingLists[1];
            if (rankingListStandard2 != null && rankingListStandard2.Rows.Count > 0)
            {
                report.RankingListSource2 = rankingListStandard2;
                report.IsRankingList2Visible = true;
            }
            else
            {
                report.RankingListSource2 = null;
                report.IsRankingList2Visible = false;
            }
            report.PaperSize = GetPaperSizeOfCatalogItem(item);

            LastGeneratedReport = report;
        }

        /// <summary>
        /// Joins the caption text for each language id with new lines. A separator is added only
        /// once the builder holds text, so leading gaps collapse but later ones remain. With ids
        /// de, fr, it and no fr text, the result is "de", newline, newline, "it". With no de text,
        /// the result is just "fr", newline, "it".
        /// </summary>
        private string GetMultiLanguageCaption(IEnumerable<Caption> captions)
        {
            var sb = new StringBuilder();

            foreach (var languageId in this.languageIds)
            {
                if (sb.Length > 0) sb.Append(Environment.NewLine);
                // SingleOrDefault throws if one language has more than one caption in the list.
                var caption = captions.SingleOrDefault(c => c.LanguageId == languageId);
                if (caption != null && !string.IsNullOrEmpty(caption.Text))
                    sb.Append(caption.Text);
            }

            return sb.ToString();
        }

        private string GetMultiLanguageCaption(string captionKey)
        {
            return GetMultiLanguageCaption(captionKey, Environment.NewLine);
        }

        /// <summary>
        /// Works like the Caption overload, but reads each caption from the translator by key. It
        /// also skips the "n/a" value and uses a caller-chosen separator; animal status names use
        /// "/".
        /// </summary>
        private string GetMultiLanguageCaption(string captionKey, string separator)
        {
            var captions = Translator.Instance.Captions;
            
            var sb = new StringBuilder();

            foreach (var languageId in this.languageIds)
            {
                if (sb.Length > 0) sb.Append(separator);
                var caption = captions[captionKey, languageId];
                if (caption != "n/a" && !string.IsNullOrEmpty(caption))
                    sb.Append(caption);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Formats each language's caption with arguments resolved for that language, so a
        /// placeholder bound to a caption list receives that language's entry. Languages whose
        /// caption is missing or "n/a" contribute no text, but they still get a separator if
        /// earlier text exists.
        /// </summary>
        private string GetMultiLanguageCaptionWithFormat(string captionKey, params object[] args)
        {
            var captions = Translator.Instance.Captions;

            var sb = new StringBuilder();
            foreach (var languageId in this.languageIds)
            {
                if (sb.Length > 0) sb.Append(Environment.NewLine);
                var caption = captions[captionKey, languageId];
                if (caption != "n/a" && !string.IsNullOrEmpty(caption))
                    sb.Append(string.Format(caption, SubstituteCaptions(args, languageId)));
            }

            return sb.ToString();
        }

        private object[] SubstituteCaptions(object[] args, string languageId)
        {
            var substitutedArgs = new List<object>();
            foreach (var arg in args)
            {
                var captions = arg as IEnumerable<Caption>;
                if (captions != null)
                {
                    // Adds the Caption object itself, or null if that language has none.
                    // string.Format then formats it through its string conversion, and formats a
                    // null as empty text.
                    substitutedArgs.Add(captions.SingleOrDefault(c => c.LanguageId == languageId));
                }
                else
                {
                    // Arguments that are not caption lists, such as the scaled split limit, pass
                    // through unchanged.
                    substitutedArgs.Add(arg);
                }
            }

            return substitutedArgs.ToArray();
        }


        /// <summary>
        /// Maps each counted status to a caption key and renders that key in all languages joined
        /// with "/". It then joins the statuses with ", ", keeping the order of
        /// AnimalStatusToCount. Statuses without an entry in the map are dropped.
        /// </summary>
        private string GetAnimalStatusToCountText(OrganizationCompetition orgComp)
        {
            Dictionary<AnimalStatus, string> captionIdByStatus = new Dictionary<AnimalStatus, string> {
                {AnimalStatus.IncorrectClass, "incorrectClass"},
                {AnimalStatus.IncorrectDelivery, "incorrectDelivery"},
                {AnimalStatus.NotPresent, "notPresent"},
                {AnimalStatus.NotRated, "notRated"},
                {AnimalStatus.Valid, "valid"},
                {AnimalStatus.ZeroZero, "zeroZero"}
            };

            var captionIds = orgComp.AnimalStatusToCount
                .Select(s => { string c; return captionIdByStatus.TryGetValue(s, out c) ? c : null; })
                .Where(c => !string.IsNullOrEmpty(c))
                .Select(c => GetMultiLanguageCaption(c, "/"));
            
            return string.Join(", ", captionIds);
        }

        public void Visit(EmptyPageCatalogItem item)
        {
            this.LastGeneratedReport = new EmptyPage()
            {
                PaperSize = GetPaperSizeOfCatalogItem(item),
                Footer = item.Footer,
                SmallAnimalsSwiss = Translator.Instance.Captions["smallAnimalsSwissCopyRight"],
                IsPageNrVisible = item.IsPageNrOnReport
            };
        }

        /// <summary>
        /// The two-column A4 size applies only to default competition ranking lists. Any item not
        /// flagged A4 gets A5, whatever its column setting.
        /// </summary>
        private PaperSize GetPaperSizeOfCatalogItem(CatalogItem item)
        {
            if (item.IsPaperSizeA4)
            {
                if (item is DefaultCompetitionRankingListCatalogItem && ((DefaultCompetitionRankingListCatalogItem)item).HasTwoColumns)
                {
                    return new PaperSizeA4TwoCols();
                }
                else
                {
                    return new PaperSizeA4();
                }
            }
            else
            {
                return new PaperSizeA5();
            }
        }
    }
}
