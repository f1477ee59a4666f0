/*
 * Stores exhibition catalogs in a relational store and rebuilds them as object graphs. A catalog
 * owns ordered items. An item is either an empty page or a ranking list tied to a competition. A
 * default-competition ranking list also carries grouping flags, an optional rating condition and
 * its own ordered columns. FillCatalogsByExhibition reads everything through one flat joined query
 * and rebuilds the hierarchy by watching for id changes between consecutive rows. Saving opens one
 * connection and transaction and passes it to per-table insert, update and delete helpers, taking
 * new ids as the current maximum plus one; web catalog file links are written and read on their
 * own, without a transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Wellatix.Klex.BasicDataAccess.MasterData;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Wellatix.Klex.BasicDataAccess
{
	/// <summary>
	/// Every command this class builds comes from the single Database given to the constructor.
	/// Parameter names always go through BuildParameterName, so the same SQL text gets the
	/// placeholder prefix that database's provider expects.
	/// </summary>
	internal class CatalogAccess : ICatalogAccess
	{
		/// <summary>
		/// Provides connections, commands and provider-specific parameter names. It is also handed
		/// to the two helper accessors below, so they work against the same database.
		/// </summary>
		private readonly Database db;
		/// <summary>
		/// Turns an OrganizationId read from a default ranking list row into a full organization
		/// object, with one lookup for each such row.
		/// </summary>
		private readonly OrganizationAccess organizationAccess;
		/// <summary>
		/// Supplies the exhibition's age classes. FillCatalogsByExhibition loads them once per call
		/// and keys them by id.
		/// </summary>
		private readonly AgeClassAccess ageClassAccess;
		/// <summary>
		/// Catalog.Languages is stored as one column. The array is joined with this separator on
		/// write and split on read, so ["de","fr"] becomes "de;fr" and back. A language value that
		/// itself contained ';' would come back as two entries.
		/// </summary>
		private const string LANGUAGES_SEPARATOR = ";";
		#region Construction and initialization

		/// <summary>
		/// A null db throws at once, before either helper accessor is built on it.
		/// </summary>
		internal CatalogAccess(Database db)
		{
			this.db = db ?? throw new ArgumentNullException("db");
			this.organizationAccess = new OrganizationAccess(db);
			this.ageClassAccess = new AgeClassAccess(db);
		}

		/// <summary>
		/// Builds a parameterized insert for one WebCatalogFile row. The parameters are declared
		/// without values, and the caller fills them in with SetParameterValue. The upload time is
		/// declared as a string because AddCatalogLink stores it as formatted text.
		/// </summary>
		private DbCommand CreateInsertCatalogLinkCommand()
		{
			string sql = "INSERT INTO WebCatalogFile (WebCatalogFileId, CatalogId, LinkedFileId, FileUploadedUtc) VALUES ("
				+ this.db.BuildParameterName("WebCatalogFileId")
				+ ", " + this.db.BuildParameterName("CatalogId")
				+ ", " + this.db.BuildParameterName("LinkedFileId")
				+ ", " + this.db.BuildParameterName("FileUploadedUtc")
				+ ")";
			DbCommand command = db.GetSqlStringCommand(sql);
			this.db.AddInParameter(command, this.db.BuildParameterName("WebCatalogFileId"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("CatalogId"), DbType.Int64);
			SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("LinkedFileId"));
			this.db.AddInParameter(command, this.db.BuildParameterName("FileUploadedUtc"), DbType.String);
			return command;
		}

		/// <summary>
		/// Builds an insert for one ranking list column, declared once and reused.
		/// InsertRankingListColumns sets fresh values on the same command for each new column
		/// before running it.
		/// </summary>
		private DbCommand CreateInsertRankingListColumnCommand()
		{
			string sql = "INSERT INTO RankingListColumn (RankingListColumnId, CatalogItemId, ColumnCode, Sort, AnimalRatingsSubColumnCount, ReportColumnWidth, ColumnName, NrOfDecimalPlaces) VALUES ("
				+ this.db.BuildParameterName("RankingListColumnId")
				+ ", " + this.db.BuildParameterName("CatalogItemId")
				+ ", " + this.db.BuildParameterName("ColumnCode")
				+ ", " + this.db.BuildParameterName("Sort")
				+ ", " + this.db.BuildParameterName("AnimalRatingsSubColumnCount")
				+ ", " + this.db.BuildParameterName("ReportColumnWidth")
				+ ", " + this.db.BuildParameterName("ColumnName")
				+ ", " + this.db.BuildParameterName("NrOfDecimalPlaces")
				+ ")";
			DbCommand command = db.GetSqlStringCommand(sql);
			this.db.AddInParameter(command, this.db.BuildParameterName("RankingListColumnId"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("CatalogItemId"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("ColumnCode"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("Sort"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("AnimalRatingsSubColumnCount"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("ReportColumnWidth"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("ColumnName"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("NrOfDecimalPlaces"), DbType.Int64);
			return command;
		}

		/// <summary>
		/// Builds the insert that links a catalog item to a competition and stores its title. The
		/// CompetitionId goes through the shared guid helper, so it is stored in the same form
		/// DataUtil.GetGuid reads back.
		/// </summary>
		private DbCommand CreateInsertCompetitionRankingListCommand()
		{
			string sql = "INSERT INTO CompetitionRankingList (CatalogItemId, Title, CompetitionId) VALUES ("
				+ this.db.BuildParameterName("CatalogItemId")
				+ ", " + this.db.BuildParameterName("Title")
				+ ", " + this.db.BuildParameterName("CompetitionId")
				+ ")";
			DbCommand command = db.GetSqlStringCommand(sql);
			this.db.AddInParameter(command, this.db.BuildParameterName("CatalogItemId"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("Title"), DbType.String);
			SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("CompetitionId"));
			return command;
		}

		/// <summary>
		/// Builds the base CatalogItem insert that every item type gets. The boolean flags are
		/// declared as Int64 because they are stored as 1 or 0 and read back with LongAsBool.
		/// </summary>
		private DbCommand CreateInsertCatalogItemCommand()
		{
			string sql = "INSERT INTO CatalogItem (CatalogItemId, CatalogId, Sort, Description, Footer, IsInCatalog, IsTitleOnReport, PaperSize, IsPageNrOnReport) VALUES ("
				+ this.db.BuildParameterName("CatalogItemId")
				+ ", " + this.db.BuildParameterName("CatalogId")
				+ ", " + this.db.BuildParameterName("Sort")
				+ ", " + this.db.BuildParameterName("Description")
				+ ", " + this.db.BuildParameterName("Footer")
				+ ", " + this.db.BuildParameterName("IsInCatalog")
				+ ", " + this.db.BuildParameterName("IsTitleOnReport")
				+ ", " + this.db.BuildParameterName("PaperSize")
				+ ", " + this.db.BuildParameterName("IsPageNrOnReport")
				+ ")";
			DbCommand command = this.db.GetSqlStringCommand(sql);
			this.db.AddInParameter(command, this.db.BuildParameterName("CatalogItemId"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("CatalogId"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("Sort"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("Description"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("Footer"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("IsInCatalog"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("IsTitleOnReport"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("PaperSize"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("IsPageNrOnReport"), DbType.Int64);
			return command;
		}

		/// <summary>
		/// Builds the insert for the settings row of a default-competition ranking list, keyed by
		/// the same CatalogItemId as its CatalogItem row. The five id columns are guid parameters,
		/// and a null value in them means the reference is unset.
		/// </summary>
		private DbCommand CreateInsertDefaultCompetitionRankingListCommand()
		{
			string sql = "INSERT INTO DefaultCompetitionRankingList (CatalogItemId ,NodeId ,UnitId ,CategoryId ,OrganizationId"
				+ " ,HasBreedSizeGroup ,HasSubGroupGroup ,HasUnitBreedGroup ,HasJudgeGroup ,HasUnitBreedColorGroup"
				+ " ,HasCategoryGroup ,HasBreedColorGroup ,HasBreedImageGroup ,HasColorGroup ,HasTwoColumns"
				+ " ,ShowReferenceRating ,ShowOnlyYoungBreeders ,RatingConditionOperator ,RatingConditionParameter1"
				+ " ,RatingConditionParameter2 ,StartRank ,EndRank ,DetailSorting ,AgeClassId ,Gender ,ShowChampionType) VALUES ("
				+ this.db.BuildParameterName("CatalogItemId")
				+ " ," + this.db.BuildParameterName("NodeId")
				+ " ," + this.db.BuildParameterName("UnitId")
				+ " ," + this.db.BuildParameterName("CategoryId")
				+ " ," + this.db.BuildParameterName("OrganizationId")
				+ " ," + this.db.BuildParameterName("HasBreedSizeGroup")
				+ " ," + this.db.BuildParameterName("HasSubGroupGroup")
				+ " ," + this.db.BuildParameterName("HasUnitBreedGroup")
				+ " ," + this.db.BuildParameterName("HasJudgeGroup")
				+ " ," + this.db.BuildParameterName("HasUnitBreedColorGroup")
				+ " ," + this.db.BuildParameterName("HasCategoryGroup")
				+ " ," + this.db.BuildParameterName("HasBreedColorGroup")
				+ " ," + this.db.BuildParameterName("HasBreedImageGroup")
				+ " ," + this.db.BuildParameterName("HasColorGroup")
				+ " ," + this.db.BuildParameterName("HasTwoColumns")
				+ " ," + this.db.BuildParameterName("ShowReferenceRating")
				+ " ," + this.db.BuildParameterName("ShowOnlyYoungBreeders")
				+ " ," + this.db.BuildParameterName("RatingConditionOperator")
				+ " ," + this.db.BuildParameterName("RatingConditionParameter1")
				+ " ," + this.db.BuildParameterName("RatingConditionParameter2")
				+ " ," + this.db.BuildParameterName("StartRank")
				+ " ," + this.db.BuildParameterName("EndRank")
				+ " ," + this.db.BuildParameterName("DetailSorting")
				+ " ," + this.db.BuildParameterName("AgeClassId")
				+ " ," + this.db.BuildParameterName("Gender")
				+ " ," + this.db.BuildParameterName("ShowChampionType") + ")";
			DbCommand command = this.db.GetSqlStringCommand(sql);
			this.db.AddInParameter(command, this.db.BuildParameterName("CatalogItemId"), DbType.Int64);
			SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("NodeId"));
			SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("UnitId"));
			SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("CategoryId"));
			SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("OrganizationId"));
			SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("AgeClassId"));
			this.db.AddInParameter(command, this.db.BuildParameterName("HasBreedSizeGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasSubGroupGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasUnitBreedGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasJudgeGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasUnitBreedColorGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasCategoryGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasBreedColorGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasBreedImageGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasColorGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasTwoColumns"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("ShowReferenceRating"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("ShowOnlyYoungBreeders"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("RatingConditionOperator"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("RatingConditionParameter1"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("RatingConditionParameter2"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("StartRank"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("EndRank"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("DetailSorting"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("Gender"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("ShowChampionType"), DbType.Int64);
			return command;
		}

		/// <summary>
		/// Builds the update that rewrites every settings column of a default ranking list, matched
		/// by CatalogItemId. It needs the same values as the insert command, so
		/// UpdateDefaultCompetitionRankingList fills it the same way
		/// InsertDefaultCompetitionRankingList fills the insert.
		/// </summary>
		private DbCommand CreateUpdateDefaultCompetitionRankingListCommand()
		{
			string sql =
				"UPDATE DefaultCompetitionRankingList SET " +
				" NodeId = " + this.db.BuildParameterName("NodeId") +
				" ,UnitId = " + this.db.BuildParameterName("UnitId") +
				" ,CategoryId = " + this.db.BuildParameterName("CategoryId") +
				" ,OrganizationId = " + this.db.BuildParameterName("OrganizationId") +
				" ,HasBreedSizeGroup = " + this.db.BuildParameterName("HasBreedSizeGroup") +
				" ,HasSubGroupGroup = " + this.db.BuildParameterName("HasSubGroupGroup") +
				" ,HasUnitBreedGroup = " + this.db.BuildParameterName("HasUnitBreedGroup") +
				" ,HasJudgeGroup = " + this.db.BuildParameterName("HasJudgeGroup") +
				" ,HasUnitBreedColorGroup = " + this.db.BuildParameterName("HasUnitBreedColorGroup") +
				" ,HasCategoryGroup = " + this.db.BuildParameterName("HasCategoryGroup") +
				" ,HasBreedColorGroup = " + this.db.BuildParameterName("HasBreedColorGroup") +
				" ,HasBreedImageGroup = " + this.db.BuildParameterName("HasBreedImageGroup") +
				" ,HasColorGroup = " + this.db.BuildParameterName("HasColorGroup") +
				" ,HasTwoColumns = " + this.db.BuildParameterName("HasTwoColumns") +
				" ,ShowReferenceRating = " + this.db.BuildParameterName("ShowReferenceRating") +
				" ,ShowOnlyYoungBreeders = " + this.db.BuildParameterName("ShowOnlyYoungBreeders") +
				" ,RatingConditionOperator = " + this.db.BuildParameterName("RatingConditionOperator") +
				" ,RatingConditionParameter1 = " + this.db.BuildParameterName("RatingConditionParameter1") +
				" ,RatingConditionParameter2 = " + this.db.BuildParameterName("RatingConditionParameter2") +
				",StartRank = " + this.db.BuildParameterName("StartRank") +
				" ,EndRank = " + this.db.BuildParameterName("EndRank") +
				" ,DetailSorting = " + this.db.BuildParameterName("DetailSorting") +
				" ,AgeClassId = " + this.db.BuildParameterName("AgeClassId") +
				" ,Gender = " + this.db.BuildParameterName("Gender") +
				" ,ShowChampionType = " + this.db.BuildParameterName("ShowChampionType") +
				" WHERE CatalogItemId = " + this.db.BuildParameterName("CatalogItemId");
			DbCommand command = this.db.GetSqlStringCommand(sql);
			this.db.AddInParameter(command, this.db.BuildParameterName("CatalogItemId"), DbType.Int64);
			SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("NodeId"));
			SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("UnitId"));
			SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("CategoryId"));
			SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("OrganizationId"));
			SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("AgeClassId"));
			this.db.AddInParameter(command, this.db.BuildParameterName("HasBreedSizeGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasSubGroupGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasUnitBreedGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasJudgeGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasUnitBreedColorGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasCategoryGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasBreedColorGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasBreedImageGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasColorGroup"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("HasTwoColumns"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("ShowReferenceRating"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("ShowOnlyYoungBreeders"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("RatingConditionOperator"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("RatingConditionParameter1"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("RatingConditionParameter2"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("StartRank"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("EndRank"), DbType.Int64);
			this.db.AddInParameter(command, this.db.BuildParameterName("DetailSorting"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("Gender"), DbType.String);
			this.db.AddInParameter(command, this.db.BuildParameterName("ShowChampionType"), DbType.Int64);
			return command;
		}

		#endregion
		#region Fetching

		/// <summary>
		/// Adds a Catalog to the list for each distinct CatalogId the query returns, attaching each
		/// catalog to the given exhibition. The query uses left joins, so a catalog with no items
		/// still yields one row with a null CatalogItemId. An item with no ranking list yields a
		/// row with null competition columns. The ORDER BY groups all rows of one catalog, then of
		/// one item, then its columns in Sort order, and the loop below depends on that grouping to
		/// tell when a new object starts.
		/// </summary>
		public void FillCatalogsByExhibition(IList list, Exhibition exhibition)
		{
			string sql = @"SELECT c.CatalogId, c.Languages,
	ci.CatalogItemId, ci.Sort, ci.Description, ci.Footer, ci.IsInCatalog, ci.IsTitleOnReport, ci.PaperSize, ci.IsPageNrOnReport,
	crl.Title, crl.CompetitionId,
	dcrl.NodeId, dcrl.UnitId, dcrl.CategoryId, dcrl.OrganizationId,
	dcrl.HasBreedSizeGroup, dcrl.HasSubGroupGroup,
	dcrl.HasUnitBreedGroup, dcrl.HasJudgeGroup, dcrl.HasUnitBreedColorGroup,
	dcrl.HasCategoryGroup, dcrl.HasBreedColorGroup, dcrl.HasBreedImageGroup, dcrl.HasColorGroup,
	dcrl.HasTwoColumns,
	dcrl.ShowReferenceRating, dcrl.ShowOnlyYoungBreeders,
	dcrl.RatingConditionOperator, dcrl.RatingConditionParameter1, dcrl.RatingConditionParameter2,
	dcrl.StartRank, dcrl.EndRank, dcrl.DetailSorting, dcrl.AgeClassId, dcrl.Gender, dcrl.ShowChampionType,
	rlc.RankingListColumnId,
	rlc.ColumnCode, rlc.Sort as ColumnSort, rlc.AnimalRatingsSubColumnCount, rlc.ReportColumnWidth, rlc.ColumnName, rlc.NrOfDecimalPlaces
	FROM Catalog c
		LEFT OUTER JOIN CatalogItem ci ON c.CatalogId = ci.CatalogId
		LEFT OUTER JOIN CompetitionRankingList crl ON ci.CatalogItemId = crl.CatalogItemId
		LEFT OUTER JOIN DefaultCompetitionRankingList dcrl ON crl.CatalogItemId = dcrl.CatalogItemId
		LEFT OUTER JOIN RankingListColumn rlc ON dcrl.CatalogItemId = rlc.CatalogItemId
	ORDER BY c.CatalogId, ci.Sort, rlc.Sort";

			DbCommand command = db.GetSqlStringCommand(sql);
			// Competition lookups below index this dictionary by the CompetitionId stored in the
			// database. ToDictionary throws if the exhibition holds two competitions with the same
			// id.
			Dictionary<System.Guid, Competition> competitions = exhibition.Competitions.ToDictionary(c => c.Id);
			// Age classes are loaded once here rather than per row. Row handling then only needs a
			// dictionary lookup when an AgeClassId is present.
			Dictionary<System.Guid, AgeClass> ageClasses = this.ageClassAccess
				.GetAgeClassesByExhibitionId(exhibition.Id)
				.ToDictionary(ac => ac.Id);

			using (IDataReader reader = db.ExecuteReader(command))
			{
				// These hold the catalog and item built from earlier rows. A new object is created
				// only when the current row's id differs from the held one, which works because
				// the ORDER BY keeps equal ids adjacent.
				Catalog catalog = null;
				CatalogItem item = null;

				while (reader.Read())
				{
					int catalogId = DataUtil.LongAsInt(reader, "CatalogId");
					// For rows with catalog ids 1, 1, 2, a catalog is created on the first row and
					// the third row only.
					if (catalog == null || catalog.Id != catalogId)
					{
						catalog = new Catalog
						{
							Id = catalogId,
							Exhibition = exhibition,
						};
						// A null Languages column becomes an empty string. The split then yields
						// an empty array, and RemoveEmptyEntries also drops blanks from input such
						// as "de;;fr".
						string languages = DataUtil.GetValue<string>(reader, "Languages") ?? string.Empty;
						catalog.Languages = languages.Split(new[] { LANGUAGES_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
						list.Add(catalog);
					}

					// A null here comes from the left join and means a catalog with no items. The
					// catalog is kept, and no item is built for that row.
					int? catalogItemId = (int?)DataUtil.GetValue<long?>(reader, "CatalogItemId");
					if (catalogItemId != null)
					{
						// Several rows share an item when it has more than one ranking list
						// column, so the item is built only on the first of them. Later rows only
						// add columns.
						if (item == null || item.Id != (int)catalogItemId)
						{
							// The column is read as a string only to test it for null, and then
							// read again as a guid. A null means the item has no
							// CompetitionRankingList row, so it becomes an empty page.
							if (DataUtil.GetValue<string>(reader, "CompetitionId") != null)
							{
								Guid competitionId = DataUtil.GetGuid(reader, "CompetitionId");
								// The dictionary indexer throws KeyNotFoundException if the stored
								// competition is not among the exhibition's competitions.
								Competition competition = competitions[competitionId];
								RankingListCatalogItem rankingList;
								// The item's runtime type is chosen from the competition's type,
								// not from whether a DefaultCompetitionRankingList row was joined.
								// Only a DefaultCompetition gets the extra settings and columns
								// read.
								if (competition is DefaultCompetition)
								{
									rankingList = new DefaultCompetitionRankingListCatalogItem
									{
										Catalog = catalog,
										Competition = competition,
									};
									var defaultCompetitionRankingList = (DefaultCompetitionRankingListCatalogItem)rankingList;
									InitDefaultCompetitionRankingList(defaultCompetitionRankingList, reader);
									// The age class is resolved here rather than in
									// InitDefaultCompetitionRankingList because only this method
									// holds the ageClasses dictionary. An id not in that
									// dictionary throws KeyNotFoundException.
									string ageClassId = DataUtil.GetValue<string>(reader, "AgeClassId");
									if (ageClassId != null)
									{
										defaultCompetitionRankingList.AgeClass = ageClasses[Guid.Parse(ageClassId)];
									}
								}
								else
								{
									rankingList = new OrganizationRankingListCatalogItem
									{
										Catalog = catalog,
										Competition = competition,
									};
								}

								rankingList.Title = DataUtil.GetValue<string>(reader, "Title");

								item = rankingList;
							}
							else
							{
								// An empty page gets only the common CatalogItem fields set below.
								// It carries no competition or title.
								item = new EmptyPageCatalogItem();
							}

							// These common columns are read for every item type after the subtype
							// has been chosen, so each kind of item gets them the same way.
							item.Id = DataUtil.LongAsInt(reader, "CatalogItemId");
							item.Description = DataUtil.GetValue<string>(reader, "Description");
							item.Footer = DataUtil.GetValue<string>(reader, "Footer");
							item.IsInCatalog = DataUtil.LongAsBool(reader, "IsInCatalog");
							item.IsTitleOnReport = DataUtil.LongAsBool(reader, "IsTitleOnReport");
							item.PaperSize = DataUtil.GetValue<string>(reader, "PaperSize");
							item.IsPageNrOnReport = DataUtil.LongAsBool(reader, "IsPageNrOnReport");
							item.Sort = DataUtil.LongAsInt(reader, "Sort");
							catalog.Items.Add(item);
							// AcceptChanges runs right after each Add. This makes the loaded item
							// part of the collection's accepted state, so a later Save does not
							// find it among the added entities and insert it a second time.
							catalog.Items.AcceptChanges();
						}
					}

					// A column id is present only on rows that joined a RankingListColumn. The
					// cast below assumes the current item is a default-competition ranking list
					// and throws InvalidCastException if it is not.
					int? rankingListColumnId = (int?)DataUtil.GetValue<long?>(reader, "RankingListColumnId");
					if (rankingListColumnId != null)
					{
						var defaultCompetitionRankingListCatalogItem = (DefaultCompetitionRankingListCatalogItem)item;
						RankingListColumnDefinition rankingListColumn = this.CreateRankingListColumn(reader);

						// Columns arrive in rlc.Sort order, so they are appended in that order.
						// They are accepted right away for the same reason as the items above.
						defaultCompetitionRankingListCatalogItem.Columns.Add(rankingListColumn);
						defaultCompetitionRankingListCatalogItem.Columns.AcceptChanges();
					}
				}
			}
		}

		/// <summary>
		/// Copies one row's default ranking list settings onto the item. It turns the stored guids
		/// into the matching objects from the competition's standard, the exhibition's categories
		/// and the organization accessor. Each reference is optional, and a null column leaves the
		/// property unset.
		/// </summary>
		private void InitDefaultCompetitionRankingList(DefaultCompetitionRankingListCatalogItem rankingList, IDataReader reader)
		{
			var defaultCompetition = (DefaultCompetition)rankingList.Competition;

			if (DataUtil.GetValue<string>(reader, "NodeId") != null)
			{
				Guid nodeId = DataUtil.GetGuid(reader, "NodeId");
				// The node is looked up in the competition's standard, so the stored NodeId has to
				// belong to that standard for FindNode to return it.
				rankingList.Node = defaultCompetition.Standard.FindNode(nodeId);
			}

			if (DataUtil.GetValue<string>(reader, "UnitId") != null)
			{
				Guid unitId = DataUtil.GetGuid(reader, "UnitId");
				// Single throws if the standard has no unit with that id, or more than one.
				rankingList.Unit = defaultCompetition.Standard.Units.Single(u => u.Id == unitId);
			}

			if (DataUtil.GetValue<string>(reader, "CategoryId") != null)
			{
				Guid categoryId = DataUtil.GetGuid(reader, "CategoryId");
				// Categories come from the exhibition reached through the item's Catalog. That is
				// why Catalog is set in the object initializer before this method is called.
				// Single throws on zero or several matches.
				rankingList.Category = rankingList.Catalog.Exhibition.Categories.Single(c => c.Id == categoryId);
			}

			if (DataUtil.GetValue<string>(reader, "OrganizationId") != null)
			{
				Guid organizationId = DataUtil.GetGuid(reader, "OrganizationId");
				// This runs one organization lookup per ranking list row that has an organization.
				rankingList.Organization = organizationAccess.GetOrganizationById(organizationId);
			}

			rankingList.HasBreedSizeGroup = DataUtil.LongAsBool(reader, "HasBreedSizeGroup");
			rankingList.HasSubGroupGroup = DataUtil.LongAsBool(reader, "HasSubGroupGroup");
			rankingList.HasUnitBreedGroup = DataUtil.LongAsBool(reader, "HasUnitBreedGroup");
			rankingList.HasJudgeGroup = DataUtil.LongAsBool(reader, "HasJudgeGroup");
			rankingList.HasUnitBreedColorGroup = DataUtil.LongAsBool(reader, "HasUnitBreedColorGroup");
			rankingList.HasCategoryGroup = DataUtil.LongAsBool(reader, "HasCategoryGroup");
			rankingList.HasBreedColorGroup = DataUtil.LongAsBool(reader, "HasBreedColorGroup");
			rankingList.HasBreedImageGroup = DataUtil.LongAsBool(reader, "HasBreedImageGroup");
			rankingList.HasColorGroup = DataUtil.LongAsBool(reader, "HasColorGroup");
			rankingList.HasTwoColumns = DataUtil.LongAsBool(reader, "HasTwoColumns");
			rankingList.ShowReferenceRating = DataUtil.LongAsBool(reader, "ShowReferenceRating");
			rankingList.ShowOnlyYoungBreeders = DataUtil.LongAsBool(reader, "ShowOnlyYoungBreeders");

			string detailSorting = DataUtil.GetValue<string>(reader, "DetailSorting");
			// DetailSorting has to hold the name of a RankingListDetailSorting member. The writers
			// store DetailSorting.ToString(), which gives that name. Enum.Parse throws on null or
			// an unknown name.
			rankingList.DetailSorting = (RankingListDetailSorting)Enum.Parse(typeof(RankingListDetailSorting), detailSorting);

			string ratingConditionOperator = DataUtil.GetValue<string>(reader, "RatingConditionOperator");
			// A null or empty operator means the list has no rating condition, and RatingCondition
			// stays unset.
			if (!string.IsNullOrEmpty(ratingConditionOperator))
			{
				RegistrationCompetitionCondition condition;
				// Only these three operator texts are accepted, and anything else stops the whole
				// load with an exception. The writers store RatingCondition.ToString(), so that
				// text must be one of these for the row to load again.
				switch (ratingConditionOperator)
				{
					case ">=":
						condition = new GreaterOrEqualRatingCondition();
						break;
					case "<=":
						condition = new LessOrEqualRatingCondition();
						break;
					case "=":
						condition = new EqualRatingCondition();
						break;
					default:
						throw new Exception(string.Format("Invalid condition operator \"{0}\" in database.", ratingConditionOperator));
				}

				string parameter1 = DataUtil.GetValue<string>(reader, "RatingConditionParameter1");
				// double.Parse and the writers' Rating.ToString() both use the current culture. A
				// value written as "2.5" is read back correctly only under a culture with the same
				// decimal separator. A null parameter makes Parse throw.
				condition.Rating = double.Parse(parameter1);

				rankingList.RatingCondition = condition;
			}

			// StartRank and EndRank stay null when the column is null, so an open-ended range
			// loads as null.
			rankingList.StartRank = (int?)DataUtil.GetValue<long?>(reader, "StartRank");
			rankingList.EndRank = (int?)DataUtil.GetValue<long?>(reader, "EndRank");
			rankingList.Gender = DataUtil.GetValue<string>(reader, "Gender");
			// ShowChampionType is stored as its integer value and cast straight back to the enum,
			// without checking that the value is defined.
			rankingList.ShowChampionType = (ChampionType)DataUtil.LongAsInt(reader, "ShowChampionType");
		}

		/// <summary>
		/// Builds one column from the current row. Only the code "animalRatingsColumn" creates an
		/// AnimalRatingsRankingListColumn and reads the sub-column count and decimal places. Any
		/// other code gives a plain definition, and those two columns are ignored.
		/// </summary>
		private RankingListColumnDefinition CreateRankingListColumn(IDataReader reader)
		{
			string columnCode = DataUtil.GetValue<string>(reader, "ColumnCode");
			RankingListColumnDefinition rankingListColumn;
			// The writers store a null sub-column count for other kinds of column. Reading it only
			// in this branch keeps LongAsInt away from that null.
			if (columnCode == "animalRatingsColumn")
			{
				rankingListColumn = new AnimalRatingsRankingListColumn
				{
					SubColumnCount = DataUtil.LongAsInt(reader, "AnimalRatingsSubColumnCount"),
					NrOfDecimalPlaces = DataUtil.LongAsInt(reader, "NrOfDecimalPlaces"),
				};
			}
			else
			{
				rankingListColumn = new RankingListColumnDefinition();
			}

			// ColumnSort is the alias the fetch query gives rlc.Sort, which keeps it apart from
			// the item's own Sort column in the same row.
			rankingListColumn.Id = DataUtil.LongAsInt(reader, "RankingListColumnId");
			rankingListColumn.Sort = DataUtil.LongAsInt(reader, "ColumnSort");
			rankingListColumn.ReportColumnWidth = DataUtil.LongAsInt(reader, "ReportColumnWidth");
			rankingListColumn.Code = columnCode;
			rankingListColumn.Name = DataUtil.GetValue<string>(reader, "ColumnName");
			return rankingListColumn;
		}

		#endregion

		#region Save

		/// <summary>
		/// A catalog whose IsNew is true is inserted together with all its items. Otherwise the
		/// existing row is updated, and item changes are applied as updates, inserts and deletes.
		/// </summary>
		public void Save(Catalog catalog)
		{
			if (catalog.IsNew)
			{
				this.Insert(catalog);
			}
			else
			{
				this.Update(catalog);
			}
		}

		/// <summary>
		/// Writes the Catalog row and then each added item inside one transaction. An exception in
		/// any step rolls back all of them and is rethrown.
		/// </summary>
		private void Insert(Catalog catalog)
		{
			DbConnection connection = db.CreateConnection();
			connection.Open();
			DbTransaction transaction = connection.BeginTransaction();

			try
			{
				DbCommand command = db.GetSqlStringCommand("SELECT max(CatalogId) FROM Catalog");
				// The maximum is read inside the transaction so the new id is taken on the same
				// connection as the inserts. For an empty table the scalar is DBNull and the id is
				// 1. If the maximum is 7, the new id is 8. The scalar is unboxed as long first,
				// because a boxed long cannot be cast to int directly.
				object value = db.ExecuteScalar(command, transaction);
				int id;
				if (value == DBNull.Value)
				{
					id = 1;
				}
				else
				{
					id = (int)(long)value + 1;
				}

				string sql =
				"INSERT INTO Catalog (CatalogId, Languages)"
				+ " VALUES(" + db.BuildParameterName("CatalogId") + ", " + db.BuildParameterName("Languages") + ")";
				command = db.GetSqlStringCommand(sql);
				db.AddInParameter(command, db.BuildParameterName("CatalogId"), DbType.Int64, id);
				// A null or empty Languages array is stored as NULL. FillCatalogsByExhibition
				// reads that back as an empty array.
				string languages = (catalog.Languages != null && catalog.Languages.Length > 0) ? string.Join(LANGUAGES_SEPARATOR, catalog.Languages) : null;
				db.AddInParameter(command, db.BuildParameterName("Languages"), DbType.String, languages);
				this.db.ExecuteNonQuery(command, transaction);
				// The id is assigned before the items are inserted because InsertCatalogItem
				// writes item.Catalog.Id as each item's CatalogId.
				catalog.Id = id;

				// Only entities the Items collection reports as added are inserted, which for a
				// new catalog means its whole item list.
				this.InsertCatalogItems(catalog.Items.GetAddedEntities(), transaction);

				transaction.Commit();
				// AcceptChanges runs only after Commit succeeds. If any step throws, the
				// collection still reports its added items, so a later Save tries them again.
				catalog.Items.AcceptChanges();
			}
			catch
			{
				// The rollback undoes every row written so far, including any in child tables. The
				// original exception is then rethrown unchanged.
				transaction.Rollback();
				throw;
			}
			finally
			{
				// The state check avoids closing a connection that is no longer open.
				if (connection.State == ConnectionState.Open)
				{
					connection.Close();
				}
			}
		}

		/// <summary>
		/// Rewrites the Languages column of the catalog row, then applies item changes in three
		/// passes within one transaction. Unlike Insert, an empty array is joined to an empty
		/// string rather than stored as NULL.
		/// </summary>
		private void Update(Catalog catalog)
		{
			DbConnection connection = db.CreateConnection();
			connection.Open();
			DbTransaction transaction = connection.BeginTransaction();

			try
			{
				string sql = "UPDATE Catalog SET"
					+ " Languages=" + db.BuildParameterName("Languages")
					+ " WHERE CatalogId = " + db.BuildParameterName("CatalogId");
				DbCommand command = db.GetSqlStringCommand(sql);
				db.AddInParameter(command, this.db.BuildParameterName("CatalogId"), DbType.Int64);
				db.AddInParameter(command, db.BuildParameterName("Languages"), DbType.String);
				db.SetParameterValue(command, this.db.BuildParameterName("CatalogId"), catalog.Id);
				db.SetParameterValue(command, db.BuildParameterName("Languages"), string.Join(LANGUAGES_SEPARATOR, catalog.Languages));
				this.db.ExecuteNonQuery(command, transaction);

				// UpdateCatalogItems skips items that are new, InsertCatalogItems handles the
				// added ones, and DeleteCatalogItems handles the removed ones. Each tracked change
				// therefore reaches exactly one of the three passes.
				this.UpdateCatalogItems(catalog.Items, transaction);
				this.InsertCatalogItems(catalog.Items.GetAddedEntities(), transaction);
				this.DeleteCatalogItems(catalog, transaction);

				transaction.Commit();
				// As in Insert, the collection's changes are accepted only after Commit succeeds.
				catalog.Items.AcceptChanges();
			}
			catch
			{
				transaction.Rollback();
				throw;
			}
			finally
			{
				if (connection.State == ConnectionState.Open)
				{
					connection.Close();
				}
			}
		}

		/// <summary>
		/// Saves one item in its own transaction without touching the catalog row or the Items
		/// collection's tracking. A new item gets its id from InsertCatalogItems.
		/// </summary>
		public void SaveCatalogItem(CatalogItem item)
		{
			DbConnection connection = db.CreateConnection();
			connection.Open();
			DbTransaction transaction = connection.BeginTransaction();

			try
			{
				if (item.IsNew)
				{
					this.InsertCatalogItems(new[] { item }, transaction);
				}
				else
				{
					this.UpdateCatalogItems(new[] { item }, transaction);
				}

				transaction.Commit();
			}
			catch
			{
				transaction.Rollback();
				throw;
			}
			finally
			{
				if (connection.State == ConnectionState.Open)
				{
					connection.Close();
				}
			}
		}

		/// <summary>
		/// Writes each item's CatalogItem row first, then its CompetitionRankingList row, then its
		/// DefaultCompetitionRankingList row and columns. The rows that share its CatalogItemId are
		/// only written after it exists.
		/// </summary>
		private void InsertCatalogItems(IEnumerable<CatalogItem> items, DbTransaction transaction)
		{
			DbCommand command = db.GetSqlStringCommand("SELECT max(CatalogItemId) FROM CatalogItem");
			// If the current maximum is 7, two items get ids 8 and 9. For an empty table the start
			// is 0, so the first item gets 1.
			object value = db.ExecuteScalar(command, transaction);
			int id;
			if (value == DBNull.Value)
			{
				id = 0;
			}
			else
			{
				id = (int)(long)value;
			}

			foreach (CatalogItem item in items)
			{
				// The id is written back to the item before the inserts, because every child row
				// below uses item.Id as its key.
				item.Id = ++id;

				this.InsertCatalogItem(item, transaction);
				// The type tests follow the class hierarchy. Every ranking list gets a
				// CompetitionRankingList row, and only a default-competition list also gets a
				// settings row and columns.
				if (item is RankingListCatalogItem)
				{
					this.InsertCompetitionRankingList((RankingListCatalogItem)item, transaction);
					if (item is DefaultCompetitionRankingListCatalogItem)
					{
						this.InsertDefaultCompetitionRankingList((DefaultCompetitionRankingListCatalogItem)item, transaction);
					}
				}
			}
		}

		/// <summary>
		/// Creates a fresh command for each item and runs it in the caller's transaction. Boolean
		/// flags are stored as 1 or 0.
		/// </summary>
		private void InsertCatalogItem(CatalogItem item, DbTransaction transaction)
		{
			DbCommand command = this.CreateInsertCatalogItemCommand();
			this.db.SetParameterValue(command, this.db.BuildParameterName("CatalogItemId"), item.Id);
			this.db.SetParameterValue(command, this.db.BuildParameterName("CatalogId"), item.Catalog.Id);
			this.db.SetParameterValue(command, this.db.BuildParameterName("Description"), item.Description);
			this.db.SetParameterValue(command, this.db.BuildParameterName("Sort"), item.Sort);
			this.db.SetParameterValue(command, this.db.BuildParameterName("Footer"), item.Footer);
			this.db.SetParameterValue(command, this.db.BuildParameterName("IsInCatalog"), item.IsInCatalog ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("IsTitleOnReport"), item.IsTitleOnReport ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("PaperSize"), item.PaperSize);
			this.db.SetParameterValue(command, this.db.BuildParameterName("IsPageNrOnReport"), item.IsPageNrOnReport ? 1 : 0);
			this.db.ExecuteNonQuery(command, transaction);
		}

		/// <summary>
		/// Stores the item's title and competition id under the item's id. The item must already
		/// have its id and a non-null Competition.
		/// </summary>
		private void InsertCompetitionRankingList(RankingListCatalogItem rankingList, DbTransaction transaction)
		{
			DbCommand command = this.CreateInsertCompetitionRankingListCommand();
			this.db.SetParameterValue(command, this.db.BuildParameterName("CatalogItemId"), rankingList.Id);
			this.db.SetParameterValue(command, this.db.BuildParameterName("Title"), rankingList.Title);
			SqlParameters.SetGuidParameterValue(this.db, command, this.db.BuildParameterName("CompetitionId"), rankingList.Competition.Id);
			this.db.ExecuteNonQuery(command, transaction);
		}

		/// <summary>
		/// Null references are stored as NULL, and FillCatalogsByExhibition reads NULL as unset.
		/// After the settings row is written, the list's added columns are inserted, and then its
		/// column collection is accepted.
		/// </summary>
		private void InsertDefaultCompetitionRankingList(DefaultCompetitionRankingListCatalogItem rankingList, DbTransaction transaction)
		{
			DbCommand command = this.CreateInsertDefaultCompetitionRankingListCommand();
			this.db.SetParameterValue(command, this.db.BuildParameterName("CatalogItemId"), rankingList.Id);
			if (rankingList.Node == null)
			{
				this.db.SetParameterValue(command, this.db.BuildParameterName("NodeId"), null);
			}
			else
			{
				SqlParameters.SetGuidParameterValue(this.db, command, this.db.BuildParameterName("NodeId"), rankingList.Node.Id);
			}

			if (rankingList.Unit == null)
			{
				this.db.SetParameterValue(command, this.db.BuildParameterName("UnitId"), null);
			}
			else
			{
				SqlParameters.SetGuidParameterValue(this.db, command, this.db.BuildParameterName("UnitId"), rankingList.Unit.Id);
			}

			if (rankingList.Category == null)
			{
				this.db.SetParameterValue(command, this.db.BuildParameterName("CategoryId"), null);
			}
			else
			{
				SqlParameters.SetGuidParameterValue(this.db, command, this.db.BuildParameterName("CategoryId"), rankingList.Category.Id);
			}

			if (rankingList.Organization == null)
			{
				this.db.SetParameterValue(command, this.db.BuildParameterName("OrganizationId"), null);
			}
			else
			{
				SqlParameters.SetGuidParameterValue(this.db, command, this.db.BuildParameterName("OrganizationId"), rankingList.Organization.Id);
			}

			this.db.SetParameterValue(command, this.db.BuildParameterName("HasBreedSizeGroup"), rankingList.HasBreedSizeGroup);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasSubGroupGroup"), rankingList.HasSubGroupGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasUnitBreedGroup"), rankingList.HasUnitBreedGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasJudgeGroup"), rankingList.HasJudgeGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasUnitBreedColorGroup"), rankingList.HasUnitBreedColorGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasBreedColorGroup"), rankingList.HasBreedColorGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasBreedImageGroup"), rankingList.HasBreedImageGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasColorGroup"), rankingList.HasColorGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasCategoryGroup"), rankingList.HasCategoryGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasTwoColumns"), rankingList.HasTwoColumns ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("ShowReferenceRating"), rankingList.ShowReferenceRating ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("ShowOnlyYoungBreeders"), rankingList.ShowOnlyYoungBreeders ? 1 : 0);
			// Without a rating condition, both the operator and its parameter are stored as NULL,
			// which the reader takes as no condition.
			if (rankingList.RatingCondition == null)
			{
				this.db.SetParameterValue(command, this.db.BuildParameterName("RatingConditionOperator"), null);
				this.db.SetParameterValue(command, this.db.BuildParameterName("RatingConditionParameter1"), null);
			}
			else
			{
				this.db.SetParameterValue(command, this.db.BuildParameterName("RatingConditionOperator"), rankingList.RatingCondition.ToString());
				this.db.SetParameterValue(command, this.db.BuildParameterName("RatingConditionParameter1"), rankingList.RatingCondition.Rating.ToString());
			}

			// RatingConditionParameter2 is always written as NULL here and is never read back when
			// loading.
			this.db.SetParameterValue(command, this.db.BuildParameterName("RatingConditionParameter2"), null);
			this.db.SetParameterValue(command, this.db.BuildParameterName("StartRank"), rankingList.StartRank);
			this.db.SetParameterValue(command, this.db.BuildParameterName("EndRank"), rankingList.EndRank);
			this.db.SetParameterValue(command, this.db.BuildParameterName("DetailSorting"), rankingList.DetailSorting.ToString());
			// A missing age class passes a null guid, which leaves the column NULL.
			SqlParameters.SetGuidParameterValue(this.db, command, this.db.BuildParameterName("AgeClassId"), rankingList.AgeClass?.Id);
			this.db.SetParameterValue(command, this.db.BuildParameterName("Gender"), rankingList.Gender);
			this.db.SetParameterValue(command, this.db.BuildParameterName("ShowChampionType"), rankingList.ShowChampionType);
			this.db.ExecuteNonQuery(command, transaction);

			this.InsertRankingListColumns(rankingList, transaction);
			// The columns are accepted here, still inside the caller's transaction, before that
			// transaction commits.
			rankingList.Columns.AcceptChanges();
		}

		/// <summary>
		/// Inserts only the columns the collection reports as added. It numbers them from the
		/// table's current maximum, in the same way as InsertCatalogItems.
		/// </summary>
		private void InsertRankingListColumns(DefaultCompetitionRankingListCatalogItem rankingList, DbTransaction transaction)
		{
			DbCommand command = this.db.GetSqlStringCommand("SELECT max(RankingListColumnId) FROM RankingListColumn");
			object value = db.ExecuteScalar(command, transaction);
			int id;
			if (value == DBNull.Value)
			{
				id = 0;
			}
			else
			{
				id = (int)(long)value;
			}
			DbCommand insertCommand = this.CreateInsertRankingListColumnCommand();
			// One command is reused for all columns. Every parameter is set again on each pass, so
			// no value carries over from the previous column.
			foreach (RankingListColumnDefinition column in rankingList.Columns.GetAddedEntities())
			{
				db.SetParameterValue(insertCommand, db.BuildParameterName("RankingListColumnId"), ++id);
				db.SetParameterValue(insertCommand, db.BuildParameterName("CatalogItemId"), rankingList.Id);
				db.SetParameterValue(insertCommand, db.BuildParameterName("ColumnCode"), column.Code);
				db.SetParameterValue(insertCommand, db.BuildParameterName("Sort"), column.Sort);
				db.SetParameterValue(insertCommand, db.BuildParameterName("ReportColumnWidth"), column.ReportColumnWidth);
				db.SetParameterValue(insertCommand, db.BuildParameterName("ColumnName"), column.Name);
				var animalRatingsColumn = column as AnimalRatingsRankingListColumn;
				if (animalRatingsColumn != null)
				{
					db.SetParameterValue(insertCommand, db.BuildParameterName("AnimalRatingsSubColumnCount"), animalRatingsColumn.SubColumnCount);
					db.SetParameterValue(insertCommand, db.BuildParameterName("NrOfDecimalPlaces"), animalRatingsColumn.NrOfDecimalPlaces);
				}
				else
				{
					// For other kinds of column, the sub-column count is stored as NULL and the
					// decimal places as 0. The reader ignores both unless the code is
					// "animalRatingsColumn".
					db.SetParameterValue(insertCommand, db.BuildParameterName("AnimalRatingsSubColumnCount"), null);
					db.SetParameterValue(insertCommand, db.BuildParameterName("NrOfDecimalPlaces"), 0);
				}
				db.ExecuteNonQuery(insertCommand, transaction);

				// The id is assigned only after the insert succeeds, so a failed insert leaves the
				// column's id unchanged.
				column.Id = id;
			}
		}

		/// <summary>
		/// Prepares one update command and reuses it for every item that is not new. New items are
		/// passed over here because InsertCatalogItems writes them.
		/// </summary>
		private void UpdateCatalogItems(IEnumerable<CatalogItem> items, DbTransaction transaction)
		{
			string sql = "UPDATE CatalogItem SET Sort=" + db.BuildParameterName("Sort") + ", Description="
				+ db.BuildParameterName("Description") + ", Footer=" + db.BuildParameterName("Footer") + ", IsInCatalog = "
				+ db.BuildParameterName("IsInCatalog") + ", IsTitleOnReport = "
				+ db.BuildParameterName("IsTitleOnReport") + ", PaperSize = " + db.BuildParameterName("PaperSize") + ", IsPageNrOnReport = "
				+ db.BuildParameterName("IsPageNrOnReport") + " WHERE CatalogItemId = " + db.BuildParameterName("CatalogItemId");
			DbCommand command = db.GetSqlStringCommand(sql);
			db.AddInParameter(command, db.BuildParameterName("CatalogItemId"), DbType.Int64);
			db.AddInParameter(command, db.BuildParameterName("Sort"), DbType.Int64);
			db.AddInParameter(command, db.BuildParameterName("Description"), DbType.String);
			db.AddInParameter(command, db.BuildParameterName("Footer"), DbType.String);
			db.AddInParameter(command, db.BuildParameterName("IsInCatalog"), DbType.Int64);
			db.AddInParameter(command, db.BuildParameterName("IsTitleOnReport"), DbType.Int64);
			db.AddInParameter(command, db.BuildParameterName("PaperSize"), DbType.String);
			db.AddInParameter(command, db.BuildParameterName("IsPageNrOnReport"), DbType.Int64);

			foreach (CatalogItem item in items)
			{
				if (!item.IsNew)
				{
					this.db.SetParameterValue(command, this.db.BuildParameterName("CatalogItemId"), item.Id);
					this.db.SetParameterValue(command, this.db.BuildParameterName("Sort"), item.Sort);
					this.db.SetParameterValue(command, this.db.BuildParameterName("Description"), item.Description);
					this.db.SetParameterValue(command, this.db.BuildParameterName("Footer"), item.Footer);
					this.db.SetParameterValue(command, this.db.BuildParameterName("IsInCatalog"), item.IsInCatalog ? 1 : 0);
					this.db.SetParameterValue(command, this.db.BuildParameterName("IsTitleOnReport"), item.IsTitleOnReport ? 1 : 0);
					this.db.SetParameterValue(command, this.db.BuildParameterName("PaperSize"), item.PaperSize);
					this.db.SetParameterValue(command, this.db.BuildParameterName("IsPageNrOnReport"), item.IsPageNrOnReport ? 1 : 0);
					this.db.ExecuteNonQuery(command, transaction);
					// Each existing ranking list also has its competition link and, for default
					// lists, its settings row and columns rewritten. This happens whether or not
					// they changed.
					if (item is RankingListCatalogItem)
					{
						this.UpdateCompetitionRankingList((RankingListCatalogItem)item, transaction);
						if (item is DefaultCompetitionRankingListCatalogItem)
						{
							this.UpdateDefaultCompetitionRankingList((DefaultCompetitionRankingListCatalogItem)item, transaction);
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the update fresh for each call, with its values supplied up front. It overwrites
		/// both the linked competition and the title.
		/// </summary>
		private void UpdateCompetitionRankingList(RankingListCatalogItem item, DbTransaction transaction)
		{
			string sql = "UPDATE CompetitionRankingList SET CompetitionId = " + this.db.BuildParameterName("CompetitionId") + ",Title = "
				+ this.db.BuildParameterName("Title") + " WHERE CatalogItemId = " + this.db.BuildParameterName("CatalogItemId");
			DbCommand command = this.db.GetSqlStringCommand(sql);
			this.db.AddInParameter(command, this.db.BuildParameterName("CatalogItemId"), DbType.Int64, item.Id);
			this.db.AddInParameter(command, this.db.BuildParameterName("Title"), DbType.String, item.Title);
			SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("CompetitionId"), item.Competition.Id);
			this.db.ExecuteNonQuery(command, transaction);
		}

		/// <summary>
		/// Rewrites the settings row and then brings the stored columns in line with the
		/// collection. Existing columns are updated, added ones inserted and removed ones deleted,
		/// and only after that are the column changes accepted.
		/// </summary>
		private void UpdateDefaultCompetitionRankingList(DefaultCompetitionRankingListCatalogItem item, DbTransaction transaction)
		{
			DbCommand command = this.CreateUpdateDefaultCompetitionRankingListCommand();
			this.db.SetParameterValue(command, this.db.BuildParameterName("CatalogItemId"), item.Id);
			SqlParameters.SetGuidParameterValue(this.db, command, this.db.BuildParameterName("NodeId"), item.Node?.Id);
			SqlParameters.SetGuidParameterValue(this.db, command, this.db.BuildParameterName("UnitId"), item.Unit?.Id);
			SqlParameters.SetGuidParameterValue(this.db, command, this.db.BuildParameterName("CategoryId"), item.Category?.Id);
			SqlParameters.SetGuidParameterValue(this.db, command, this.db.BuildParameterName("OrganizationId"), item.Organization?.Id);

			this.db.SetParameterValue(command, this.db.BuildParameterName("HasBreedSizeGroup"), item.HasBreedSizeGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasSubGroupGroup"), item.HasSubGroupGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasUnitBreedGroup"), item.HasUnitBreedGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasJudgeGroup"), item.HasJudgeGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasUnitBreedColorGroup"), item.HasUnitBreedColorGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasBreedColorGroup"), item.HasBreedColorGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasBreedImageGroup"), item.HasBreedImageGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasColorGroup"), item.HasColorGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasCategoryGroup"), item.HasCategoryGroup ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("HasTwoColumns"), item.HasTwoColumns ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("ShowReferenceRating"), item.ShowReferenceRating ? 1 : 0);
			this.db.SetParameterValue(command, this.db.BuildParameterName("ShowOnlyYoungBreeders"), item.ShowOnlyYoungBreeders ? 1 : 0);
			if (item.RatingCondition == null)
			{
				this.db.SetParameterValue(command, this.db.BuildParameterName("RatingConditionOperator"), null);
				this.db.SetParameterValue(command, this.db.BuildParameterName("RatingConditionParameter1"), null);
			}
			else
			{
				this.db.SetParameterValue(command, this.db.BuildParameterName("RatingConditionOperator"), item.RatingCondition.ToString());
				this.db.SetParameterValue(command, this.db.BuildParameterName("RatingConditionParameter1"), item.RatingCondition.Rating.ToString());
			}

			this.db.SetParameterValue(command, this.db.BuildParameterName("RatingConditionParameter2"), null);
			this.db.SetParameterValue(command, this.db.BuildParameterName("StartRank"), item.StartRank);
			this.db.SetParameterValue(command, this.db.BuildParameterName("EndRank"), item.EndRank);
			this.db.SetParameterValue(command, this.db.BuildParameterName("DetailSorting"), item.DetailSorting.ToString());
			SqlParameters.SetGuidParameterValue(this.db, command, this.db.BuildParameterName("AgeClassId"), item.AgeClass?.Id);
			this.db.SetParameterValue(command, this.db.BuildParameterName("Gender"), item.Gender);
			this.db.SetParameterValue(command, this.db.BuildParameterName("ShowChampionType"), item.ShowChampionType);
			this.db.ExecuteNonQuery(command, transaction);

			this.UpdateRankingListColumns(item, transaction);
			// Inserting after updating keeps the new columns out of the update pass, which only
			// touches columns that are not new.
			this.InsertRankingListColumns(item, transaction);
			this.DeleteRankingListColumns(item, transaction);
			item.Columns.AcceptChanges();
		}

		/// <summary>
		/// Updates every stored column that is not new. ColumnCode is not in the SET list, so a
		/// column keeps the code it was inserted with.
		/// </summary>
		private void UpdateRankingListColumns(DefaultCompetitionRankingListCatalogItem item, DbTransaction transaction)
		{
			string sql = "UPDATE RankingListColumn"
				+ " SET Sort=" + db.BuildParameterName("Sort") + ", AnimalRatingsSubColumnCount=" + db.BuildParameterName("AnimalRatingsSubColumnCount")
				+ ", ReportColumnWidth=" + db.BuildParameterName("ReportColumnWidth") + ", NrOfDecimalPlaces=" + db.BuildParameterName("NrOfDecimalPlaces")
				+ ", ColumnName = " + db.BuildParameterName("ColumnName")
				+ " WHERE RankingListColumnId = " + db.BuildParameterName("RankingListColumnId");
			DbCommand updateCommand = db.GetSqlStringCommand(sql);
			db.AddInParameter(updateCommand, db.BuildParameterName("RankingListColumnId"), DbType.Int64);
			db.AddInParameter(updateCommand, db.BuildParameterName("Sort"), DbType.Int64);
			db.AddInParameter(updateCommand, db.BuildParameterName("AnimalRatingsSubColumnCount"), DbType.Int64);
			db.AddInParameter(updateCommand, db.BuildParameterName("ReportColumnWidth"), DbType.Int64);
			db.AddInParameter(updateCommand, db.BuildParameterName("NrOfDecimalPlaces"), DbType.Int64);
			db.AddInParameter(updateCommand, db.BuildParameterName("ColumnName"), DbType.String);

			foreach (RankingListColumnDefinition column in item.Columns)
			{
				if (!column.IsNew)
				{
					db.SetParameterValue(updateCommand, db.BuildParameterName("RankingListColumnId"), column.Id);
					db.SetParameterValue(updateCommand, db.BuildParameterName("Sort"), column.Sort);
					db.SetParameterValue(updateCommand, db.BuildParameterName("ReportColumnWidth"), column.ReportColumnWidth);
					db.SetParameterValue(updateCommand, db.BuildParameterName("ColumnName"), column.Name);
					var animalRatingsColumn = column as AnimalRatingsRankingListColumn;
					if (animalRatingsColumn != null)
					{
						db.SetParameterValue(updateCommand, db.BuildParameterName("AnimalRatingsSubColumnCount"), animalRatingsColumn.SubColumnCount);
						db.SetParameterValue(updateCommand, db.BuildParameterName("NrOfDecimalPlaces"), animalRatingsColumn.NrOfDecimalPlaces);
					}
					else
					{
						db.SetParameterValue(updateCommand, db.BuildParameterName("AnimalRatingsSubColumnCount"), null);
						db.SetParameterValue(updateCommand, db.BuildParameterName("NrOfDecimalPlaces"), 0);
					}

					db.ExecuteNonQuery(updateCommand, transaction);
				}
			}
		}

		/// <summary>
		/// Deletes one RankingListColumn row for each column the collection reports as removed,
		/// matched by the column's id.
		/// </summary>
		private void DeleteRankingListColumns(DefaultCompetitionRankingListCatalogItem item, DbTransaction transaction)
		{
			string sql = "DELETE FROM RankingListColumn WHERE RankingListColumnId = " + db.BuildParameterName("RankingListColumnId");

			DbCommand deleteCommand = db.GetSqlStringCommand(sql);
			db.AddInParameter(deleteCommand, db.BuildParameterName("RankingListColumnId"), DbType.Int64);
			foreach (RankingListColumnDefinition column in item.Columns.GetRemovedEntities())
			{
				db.SetParameterValue(deleteCommand, db.BuildParameterName("RankingListColumnId"), column.Id);
				db.ExecuteNonQuery(deleteCommand, transaction);
			}
		}

		/// <summary>
		/// Removes each removed item and the rows keyed by its CatalogItemId. The dependent rows go
		/// first — columns, then settings, then the competition link — and the CatalogItem row
		/// last. No deleted item leaves rows behind that still point at its id.
		/// </summary>
		private void DeleteCatalogItems(Catalog catalog, DbTransaction transaction)
		{
			string sql = "DELETE FROM CatalogItem WHERE CatalogItemId = " + this.db.BuildParameterName("CatalogItemId");
			DbCommand deleteCatalogItemCommand = db.GetSqlStringCommand(sql);
			db.AddInParameter(deleteCatalogItemCommand, db.BuildParameterName("CatalogItemId"), DbType.Int64);
			sql = "DELETE FROM CompetitionRankingList WHERE CatalogItemId = " + this.db.BuildParameterName("CatalogItemId");
			DbCommand deleteCompetitionRankingListCommand = db.GetSqlStringCommand(sql);
			db.AddInParameter(deleteCompetitionRankingListCommand, db.BuildParameterName("CatalogItemId"), DbType.Int64);
			sql = "DELETE FROM DefaultCompetitionRankingList WHERE CatalogItemId = " + this.db.BuildParameterName("CatalogItemId");
			DbCommand deleteDefaultCompetitionRankingListCommand = db.GetSqlStringCommand(sql);
			db.AddInParameter(deleteDefaultCompetitionRankingListCommand, db.BuildParameterName("CatalogItemId"), DbType.Int64);
			sql = "DELETE FROM RankingListColumn WHERE CatalogItemId = " + this.db.BuildParameterName("CatalogItemId");
			DbCommand deleteRankingListColumnsCommand = db.GetSqlStringCommand(sql);
			db.AddInParameter(deleteRankingListColumnsCommand, db.BuildParameterName("CatalogItemId"), DbType.Int64);
			// The four commands are prepared once, and each is rerun for every removed item with
			// only the id parameter changed. Deleting by CatalogItemId also succeeds for empty
			// pages that have no child rows.
			foreach (CatalogItem item in catalog.Items.GetRemovedEntities())
			{
				this.db.SetParameterValue(deleteRankingListColumnsCommand, db.BuildParameterName("CatalogItemId"), item.Id);
				this.db.ExecuteNonQuery(deleteRankingListColumnsCommand, transaction);
				this.db.SetParameterValue(deleteDefaultCompetitionRankingListCommand, db.BuildParameterName("CatalogItemId"), item.Id);
				this.db.ExecuteNonQuery(deleteDefaultCompetitionRankingListCommand, transaction);
				this.db.SetParameterValue(deleteCompetitionRankingListCommand, db.BuildParameterName("CatalogItemId"), item.Id);
				this.db.ExecuteNonQuery(deleteCompetitionRankingListCommand, transaction);
				this.db.SetParameterValue(deleteCatalogItemCommand, db.BuildParameterName("CatalogItemId"), item.Id);
				this.db.ExecuteNonQuery(deleteCatalogItemCommand, transaction);
			}
		}

		/// <summary>
		/// Inserts one web catalog file link on a connection it opens and disposes. It writes the
		/// new id back to the item once the insert has run.
		/// </summary>
		public void AddCatalogLink(WebCatalogFile item)
		{
			using (DbConnection connection = db.CreateConnection())
			{
				connection.Open();
				DbCommand insertCommand = this.CreateInsertCatalogLinkCommand();

				object maxIdObject = db.ExecuteScalar(CommandType.Text, "SELECT MAX(WebCatalogFileId) FROM WebCatalogFile");
				// An empty table gives id 1. Otherwise the id is the current maximum plus one, so
				// with a maximum of 4 the new link gets 5.
				int newId = (maxIdObject == DBNull.Value) ? 1 : (int)((long)maxIdObject) + 1;

				this.db.SetParameterValue(insertCommand, this.db.BuildParameterName("WebCatalogFileId"), newId);
				this.db.SetParameterValue(insertCommand, this.db.BuildParameterName("CatalogId"), item.CatalogId);
				this.db.SetParameterValue(insertCommand, this.db.BuildParameterName("LinkedFileId"), item.LinkedFileId);
				// The upload time is stored as text produced by Format.FromDate. GetCatalogLinks
				// turns it back into a DateTime with DataUtil.StringAsDateTime.
				this.db.SetParameterValue(insertCommand, this.db.BuildParameterName("FileUploadedUtc"), Format.FromDate(item.FileUploadedUtc));
				this.db.ExecuteNonQuery(insertCommand);
				item.Id = newId;
			}
		}

		/// <summary>
		/// Returns the links of one catalog as a lazy sequence. Nothing is queried until the caller
		/// enumerates it. The connection and reader are disposed when enumeration finishes or the
		/// enumerator is disposed.
		/// </summary>
		public System.Collections.Generic.IEnumerable<WebCatalogFile> GetCatalogLinks(int catalogId)
		{
			string sql = "SELECT WebCatalogFileId, CatalogId, LinkedFileId, FileUploadedUtc FROM WebCatalogFile WHERE CatalogId = " + this.db.BuildParameterName("CatalogId");
			DbCommand selectCommand = this.db.GetSqlStringCommand(sql);
			string parameterName = this.db.BuildParameterName("CatalogId");
			this.db.AddInParameter(selectCommand, parameterName, DbType.Int64, catalogId);

			using (DbConnection connection = db.CreateConnection())
			{
				connection.Open();

				using (IDataReader reader = this.db.ExecuteReader(selectCommand))
				{
					while (reader.Read())
					{
						// Fields are read by position, so the order of the SELECT list must stay
						// WebCatalogFileId, CatalogId, LinkedFileId, FileUploadedUtc.
						yield return new WebCatalogFile()
						{
							Id = DataUtil.LongAsInt(reader, 0),
							CatalogId = DataUtil.LongAsInt(reader, 1),
							LinkedFileId = reader.GetGuid(2),
							FileUploadedUtc = DataUtil.StringAsDateTime(reader, 3)
						};
					}
				}
			}
		}
		#endregion
	}
}
