/*
 * Loads animal standards with their name captions, one row per caption, merging consecutive rows
 * of the same standard. InitStandard subscribes Standard_ReferenceRequest, so a standard's units,
 * verbals, age classes and root nodes are read through the helper objects built in the constructor
 * only when first requested.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;
using Caption = Wellatix.Klex.Entities.Caption;

namespace Wellatix.Klex.BasicDataAccess.MasterData {
	class StandardAccess : EntityAccessBase, IStandardAccess {

		private readonly Microsoft.Practices.EnterpriseLibrary.Data.Database db;
		private readonly UnitAccess unitAccess;
		private readonly NodeAccess nodeAccess;
		private readonly VerbalAccess verbalAccess;
		private readonly AgeClassAccess ageClassAccess;

		internal StandardAccess(Microsoft.Practices.EnterpriseLibrary.Data.Database db) {
			this.db = db;
			this.nodeAccess = new NodeAccess(db);
			this.unitAccess = new UnitAccess(db);
			this.verbalAccess = new VerbalAccess(db);
			this.ageClassAccess = new AgeClassAccess(db);
		}

		/// <summary>
		/// The caption join is a LEFT OUTER JOIN, so a standard without captions still gives one
		/// row, with NULL Language and name, which AddCaption skips.
		/// </summary>
		private const String SelectStatementWithoutCondition = @"SELECT s.AnimalStandardId, HasReferenceRating, HasRingSize, RatingMin, RatingMax, HasBreedSizeLevel, HasSubGroupLevel, HasColorLevel, HasAgeClass, Sort, Language, AnimalStandardName FROM AnimalStandard s LEFT OUTER JOIN AnimalStandardCaption c ON s.AnimalStandardId = c.AnimalStandardId";

		/// <summary>
		/// Returns null when no row matches. Unlike NodeAccess, InitStandard adds no caption, so
		/// every row, the first included, adds its caption here.
		/// </summary>
		public AnimalStandard GetStandardById(Guid id) {
			String sql = SelectStatementWithoutCondition + " WHERE s.AnimalStandardId = " + db.BuildParameterName("AnimalStandardId");
			DbCommand cmd = db.GetSqlStringCommand(sql);

			SqlParameters.AddGuidParameter(db, cmd, db.BuildParameterName("AnimalStandardId"), id);

			IDataReader reader = db.ExecuteReader(cmd);

			AnimalStandard standard = null;
			while (reader.Read()) {
				if (standard == null) {
					standard = new AnimalStandard();
					InitStandard(standard, reader);
				}
				AddCaption(reader, standard);
			}
			reader.Close();


			return standard;
		}

		private static void AddCaption(IDataReader reader, AnimalStandard standard) {
			String language = DataUtil.GetValue<String>(reader, "Language");
			String name = DataUtil.GetValue<String>(reader, "AnimalStandardName");
			if (!String.IsNullOrWhiteSpace(name)) {
				standard.NameCaptions.Add(new Caption(language, name));
			}
		}

		/// <summary>
		/// Reads every standard ordered by Sort. A row whose AnimalStandardId differs from the
		/// previous row's starts a new standard; the rows that follow add captions to it.
		/// </summary>
		public void FillStandardsByExhibition(IList<AnimalStandard> list, Exhibition exhibition) {
			String sql = SelectStatementWithoutCondition + " ORDER BY Sort"; ;
			DbCommand cmd = db.GetSqlStringCommand(sql);

			IDataReader reader = db.ExecuteReader(cmd);

			AnimalStandard standard = null;
			while (reader.Read()) {
				if (standard == null || standard.Id != DataUtil.GetGuid(reader, "AnimalStandardId")) {
					standard = new AnimalStandard();
					InitStandard(standard, reader);
					list.Add(standard);
				}

				AddCaption(reader, standard);
			}

			reader.Close();
		}

		/// <summary>
		/// Sets the row's fields, subscribes the lazy loader and then passes the filled standard to
		/// OnEntityRead of the base class. RatingMin and RatingMax stay null when their columns are
		/// NULL.
		/// </summary>
		protected internal virtual void InitStandard(AnimalStandard standard, IDataReader reader) {
			standard.Id = DataUtil.GetGuid(reader, "AnimalStandardId");
			standard.HasReferenceRating = DataUtil.LongAsBool(reader, "HasReferenceRating");
			standard.HasRingSize = DataUtil.LongAsBool(reader, "HasRingSize");
			standard.RatingMin = DataUtil.GetValue<double?>(reader, "RatingMin");
			standard.RatingMax = DataUtil.GetValue<double?>(reader, "RatingMax");
			standard.HasBreedSizeLevel = DataUtil.LongAsBool(reader, "HasBreedSizeLevel");
			standard.HasSubGroupLevel = DataUtil.LongAsBool(reader, "HasSubGroupLevel");
			standard.HasColorLevel = DataUtil.LongAsBool(reader, "HasColorLevel");
			standard.HasAgeClass = DataUtil.LongAsBool(reader, "HasAgeClass");
			standard.Sort = DataUtil.LongAsInt(reader, "Sort");
			standard.ReferenceRequest += this.Standard_ReferenceRequest;
			OnEntityRead(new DataEventArgs(standard));
		}

		/// <summary>
		/// Routes each lazy load to the matching helper. Nodes yields only the root nodes, whose
		/// children NodeAccess loads in turn when asked. Any property name not listed here leaves
		/// its collection unfilled.
		/// </summary>
		private void Standard_ReferenceRequest(object sender, ReferenceRequestEventArgs e) {
			var standard = (AnimalStandard)sender;
			switch (e.PropertyName) {
				case "Units":
					var units = (CollectionReferenceRequestEventArgs<Unit>)e;
					this.unitAccess.FillUnitsByStandard(units.ReferenceCollection, standard);
					break;
				case "Verbals":
					var verbals = (CollectionReferenceRequestEventArgs<Verbal>)e;
					this.verbalAccess.FillVerbalsByStandard(verbals.ReferenceCollection, standard);
					break;
				case "AgeClasses":
					var ageClasses = (CollectionReferenceRequestEventArgs<AgeClass>)e;
					this.ageClassAccess.FillAgeClassesByStandard(ageClasses.ReferenceCollection, standard);
					break;
				case "Nodes":
					var nodes = (CollectionReferenceRequestEventArgs<Node>)e;
					this.nodeAccess.FillRootNodesByStandard(nodes.ReferenceCollection, standard);
					break;
			}
		}

	}
}
