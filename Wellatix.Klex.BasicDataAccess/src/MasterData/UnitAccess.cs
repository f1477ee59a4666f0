/*
 * Loads the units of an animal standard with their name captions and unit codes.
 * FillUnitsByStandard reads one row per unit caption and builds a Unit on the first row of each
 * UnitId. InitUnit then runs a second query for that unit's codes while the outer reader is still
 * open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Caption = Wellatix.Klex.Entities.Caption;


namespace Wellatix.Klex.BasicDataAccess.MasterData
{
	class UnitAccess
	{

		private readonly Microsoft.Practices.EnterpriseLibrary.Data.Database db;

		public UnitAccess(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
		{
			this.db = db;
		}

		protected internal virtual void InitUnit(IDataReader reader, Unit unit)
		{
			unit.Id = DataUtil.GetGuid(reader, "UnitId");
			unit.AnimalCount = DataUtil.LongAsInt(reader, "AnimalCount");
			unit.AnimalBoxCount = DataUtil.LongAsInt(reader, "AnimalBoxCount");
			unit.HasHarmonyPoints = DataUtil.LongAsBool(reader, "HasHarmonyPoints");
			unit.IsStrikeResultPossible = DataUtil.LongAsBool(reader, "IsStrikeResultPossible");
			// A NULL Mixed_IsAnyColorCombinationAllowed marks a unit that is not mixed. Example:
			// NULL gives IsMixed false and a null flag; 0 gives IsMixed true and
			// IsAnyColorCombinationAllowed false.
			var isAnyColorCombinationAllowedValue = DataUtil.NullableIntAsNullableBool(reader, "Mixed_IsAnyColorCombinationAllowed");
			unit.IsMixed = isAnyColorCombinationAllowedValue.HasValue;
			unit.IsAnyColorCombinationAllowed = isAnyColorCombinationAllowedValue;
			unit.IsMaleFirst = DataUtil.LongAsBool(reader, "IsMaleFirst");
			unit.Sort = DataUtil.LongAsInt(reader, "Sort");

			this.FillUnitCodesByUnit(unit.Codes, unit);
		}

		/// <summary>
		/// Ordering by UnitId and Language keeps each unit's caption rows together. A unit and its
		/// codes are built once, and each later row only adds a caption. Every unit gets the given
		/// standard.
		/// </summary>
		internal void FillUnitsByStandard(IList<Unit> units, AnimalStandard standard)
		{
			var standardIdParam = db.BuildParameterName("AnimalStandardId");
			const String sqlTemplate =
@"SELECT u.UnitId, AnimalCount, AnimalBoxCount, HasHarmonyPoints, AnimalStandardId, Mixed_IsAnyColorCombinationAllowed, IsMaleFirst, Sort, Language, UnitName, IsStrikeResultPossible FROM Unit u LEFT OUTER JOIN UnitCaption uc ON u.UnitId = uc.UnitId " +
" WHERE AnimalStandardId = {0} ORDER BY u.UnitId, Language";
			var sql = string.Format(sqlTemplate, db.BuildParameterName("AnimalStandardId"));

			using (DbCommand cmd = db.GetSqlStringCommand(sql))
			{
				SqlParameters.AddGuidParameter(db, cmd, standardIdParam, standard.Id);

				using (IDataReader reader = db.ExecuteReader(cmd))
				{
					Unit unit = null;
					while (reader.Read())
					{
						Guid unitId = DataUtil.GetGuid(reader, "UnitId");
						if (unit == null || unit.Id != unitId)
						{
							unit = new Unit();
							unit.Standard = standard;
							this.InitUnit(reader, unit);
							units.Add(unit);
						}
						AddCaption(reader, unit);
					}
				}
			}
		}

		/// <summary>
		/// Skips rows whose name is null or blank, such as the single row of a unit without
		/// captions.
		/// </summary>
		private static void AddCaption(IDataReader reader, Unit unit)
		{
			String language = DataUtil.GetValue<String>(reader, "Language");
			String name = DataUtil.GetValue<String>(reader, "UnitName");
			if (!String.IsNullOrWhiteSpace(name))
			{
				unit.NameCaptions.Add(new Caption(language, name));
			}
		}

		/// <summary>
		/// Appends one UnitCode per matching row with its male and female counts; a unit without
		/// codes leaves the list unchanged.
		/// </summary>
		private void FillUnitCodesByUnit(IList<UnitCode> unitCodes, Unit unit)
		{
			var unitIdParam = db.BuildParameterName("UnitId");
			var sqlTemplate =
				"SELECT UnitId, MaleCount, FemaleCount FROM UnitCode WHERE UnitId = {0}";
			var sql = string.Format(sqlTemplate, unitIdParam);

			using (DbCommand cmd = db.GetSqlStringCommand(sql))
			{
				SqlParameters.AddGuidParameter(db, cmd, unitIdParam, unit.Id);

				using (IDataReader reader = db.ExecuteReader(cmd))
				{
					while (reader.Read())
					{
						var unitCode = new UnitCode
						{
							MaleCount = DataUtil.LongAsInt(reader, "MaleCount"),
							FemaleCount = DataUtil.LongAsInt(reader, "FemaleCount"),
						};
						unitCodes.Add(unitCode);
					}
				}
			}
		}
	}
}
