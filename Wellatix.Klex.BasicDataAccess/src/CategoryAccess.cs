/*
 * Reads an exhibition's categories from the Category table into a list supplied by the caller.
 * Each category's standard is taken from the exhibition's already loaded standards, matched by id.
 * Each category is also subscribed to its ReferenceRequest event, so that a later request for
 * "Standard" goes back to this instance. That request queries the category's AnimalStandardId and
 * loads the standard through StandardAccess. Every command runs against the Database given to the
 * constructor.
 */
using Wellatix.Klex.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using Wellatix.Klex.DataAccess;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Wellatix.Klex.BasicDataAccess
{
    internal class CategoryAccess : EntityAccessBase, ICategoryAccess
    {
        private Database db;

        public CategoryAccess(Database db)
        {
            this.db = db;
        }

        public void FillCategoriesByExhibition(IList<Category> list, Exhibition exhibition)
        {
            // The provider-specific placeholder is built once and used both in the SQL text and
            // when binding the value, so the two names match.
            string pExhibitionId = db.BuildParameterName("ExhibitionId");

            string commandText = "SELECT CategoryId, CategoryName, AnimalStandardId, Sort " +
                "FROM Category c " +
                "WHERE ExhibitionId = " + pExhibitionId;

            DbCommand command = db.GetSqlStringCommand(commandText);
            SqlParameters.AddGuidParameter(db, command, pExhibitionId, exhibition.Id);
            IDataReader reader = db.ExecuteReader(command);
            // Lookup table for resolving each row's AnimalStandardId without another query;
            // ToDictionary throws if two standards share an Id.
            System.Collections.Generic.Dictionary<Guid, AnimalStandard> standardDictionary = exhibition.Standards.ToDictionary(s => s.Id);

            // The query has no ORDER BY, so categories are appended in whatever order the database
            // returns the rows.
            while (reader.Read())
            {
                Category category = CreateCategory(reader);

                Guid animalStandardId = DataUtil.GetGuid(reader, "AnimalStandardId");
                // The indexer throws KeyNotFoundException if a category points at a standard that
                // is not in exhibition.Standards.
                category.Standard = standardDictionary[animalStandardId];

                list.Add(category);
            }

            reader.Close();
        }

        private Category CreateCategory(IDataReader reader)
        {
            Category category = new Category();
            category.Id = DataUtil.GetGuid(reader, "CategoryId");
            category.CategoryName = DataUtil.GetValue<string>(reader, "CategoryName");
            category.Sort = DataUtil.LongAsInt(reader, "Sort");

            // Attaching the handler routes later lazy "Standard" requests back to this instance
            // and its db.
            category.ReferenceRequest += Category_ReferenceRequest;

            return category;
        }

        private void Category_ReferenceRequest(object sender, ReferenceRequestEventArgs e)
        {
            // Requests for any other property name are ignored and leave the event args unchanged.
            if (e.PropertyName == "Standard")
            {
                MasterData.StandardAccess access = new MasterData.StandardAccess(db);
                ObjectReferenceRequestEventArgs objectArgs = e as ObjectReferenceRequestEventArgs;
                if (objectArgs != null)
                {
                    Category category = (Category)sender;

                    string commandText = "SELECT AnimalStandardId FROM Category WHERE CategoryId = " + db.BuildParameterName("CategoryId");

                    DbCommand command = db.GetSqlStringCommand(commandText);
                    SqlParameters.AddGuidParameter(db, command, db.BuildParameterName("CategoryId"), category.Id);

                    // The scalar is cast to string before Guid.Parse, so the column is read as
                    // text here.
                    Guid standardId = Guid.Parse((string)db.ExecuteScalar(command));
                    objectArgs.ReferenceObject = access.GetStandardById(standardId);
                }
                else
                {
                    // Reached only when a "Standard" request arrives with args of a type other
                    // than ObjectReferenceRequestEventArgs.
                    throw new Exception("When requesting the referenced standard for the standard propertythe event args must be of type ObjectReferenceRequestEventArgs.");
                }
            }
        }
    }
}
