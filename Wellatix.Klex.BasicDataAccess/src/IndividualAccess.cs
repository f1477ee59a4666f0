/*
 * Loads member rows from the Member table and maps them into Individual entities. Every query
 * selects the same column list, and each row goes through CreateIndividual. CreateIndividual wires
 * each entity's reference requests back to this object, so that an individual's Organizations are
 * filled later through an OrganizationAccess that shares the same Database.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using System.Collections.Generic;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.DataAccess;

namespace Wellatix.Klex.BasicDataAccess
{
	internal class IndividualAccess : EntityAccessBase, IIndividualAccess
	{
		#region Constructor

		public IndividualAccess( Database db )
		{
			this.db = db;
			// Built from the same Database, so organization lookups made for an individual run
			// against the same data source.
			this.organizationAccess = new OrganizationAccess( db );
		}

		#endregion

		#region IIndividualAccess Members

		/// <summary>
		/// Returns only the first matching row, or null when no member has this id.
		/// </summary>
		public Individual GetIndividualById( Guid id )
		{
			string sql = "SELECT " + fieldList
				+ " FROM Member WHERE MemberId = " + db.BuildParameterName( "MemberId" );

			DbCommand c = db.GetSqlStringCommand( sql );
			SqlParameters.AddGuidParameter( db, c, db.BuildParameterName( "MemberId" ), id );

			using( IDataReader reader = db.ExecuteReader( c ) )
			{
				if( reader.Read() )
					return CreateIndividual( reader );
				else
					return null;
			}
		}

		/// <summary>
		/// This is an iterator, so the query runs only once enumeration starts. The reader stays
		/// open until enumeration finishes or the enumerator is disposed.
		/// </summary>
		public IEnumerable<Individual> GetIndividualsByNumber( int number )
		{
			string sql = "SELECT " + fieldList
				+ " FROM Member WHERE MemberNumber = " + db.BuildParameterName( "MemberNumber" );

			DbCommand c = db.GetSqlStringCommand( sql );
			db.AddInParameter( c, db.BuildParameterName( "MemberNumber" ), DbType.Int32, number );

			using( IDataReader reader = db.ExecuteReader( c ) )
			{
				while( reader.Read() )
				{
					yield return CreateIndividual( reader );
				}
			}
		}

		/// <summary>
		/// Appends to the caller's list without clearing it. The list must not be null.
		/// </summary>
		public void FillIndividuals( IList<Individual> list )
		{
			string sql = "SELECT " + fieldList
				+ " FROM Member";

			using( DbCommand c = db.GetSqlStringCommand( sql ) )
			using( IDataReader reader = db.ExecuteReader( c ) )
			{
				while( reader.Read() )
				{
					Individual individual = CreateIndividual( reader );
					list.Add( individual );
				}
			}
		}

		public void FillIndividualsByExhibition( IList<Individual> list, Exhibition exhibition )
		{
			FillIndividuals( list );
		}

		public void FillIndividuals( IList<Individual> list, Exhibition exhibition )
		{
			FillIndividuals( list );
		}

		#endregion

		#region Private Methods

		private Individual CreateIndividual( IDataReader reader )
		{
			Individual individual = new Individual();
			individual.Id = DataUtil.GetGuid( reader, "MemberId" );
			individual.LanguageId = DataUtil.GetValue<string>( reader, "Language" );
			// The number is read as long? and narrowed to int?. A database null stays null.
			individual.MemberNumber = (int?) DataUtil.GetValue<long?>( reader, "MemberNumber" );
			individual.RingNumber = DataUtil.GetValue<string>( reader, "RingNumber" );
			individual.FirstName = DataUtil.GetValue<string>( reader, "FirstName" );
			individual.LastName = DataUtil.GetValue<string>( reader, "LastName" );
			individual.Salutation = DataUtil.GetValue<string>( reader, "Salutation" );
			individual.Address1 = DataUtil.GetValue<string>( reader, "Address1" );
			individual.Address2 = DataUtil.GetValue<string>( reader, "Address2" );
			individual.ZipCode = DataUtil.GetValue<string>( reader, "ZipCode" );
			individual.City = DataUtil.GetValue<string>( reader, "City" );
			individual.Phone = DataUtil.GetValue<string>( reader, "Phone" );
			individual.YearOfBirth = (int?) DataUtil.GetValue<long?>( reader, "YearOfBirth" );
			individual.Email = DataUtil.GetValue<string>( reader, "Email" );

			// Added handling of ReferenceRequest event fired back from the entity
			individual.ReferenceRequest += new EventHandler<ReferenceRequestEventArgs>( Individual_ReferenceRequest );

			DataEventArgs args = new DataEventArgs( individual );
			// Handlers may swap args.Data for another object. The value returned is whatever
			// args.Data holds afterwards.
			OnEntityRead( args );

			// If a handler put in something that is not an Individual, this cast throws.
			return (Individual) args.Data;
		}

		/// <summary>
		/// Any property name other than "Organizations" is ignored, and the collection is left
		/// untouched. The sender is assumed to be the Individual whose Id is used for the lookup.
		/// </summary>
		private void Individual_ReferenceRequest( object sender, ReferenceRequestEventArgs e )
		{
			// Receives a request (via a ReferenceRequestEventArgs object) from an Indivdual to
			// retrieve a reference collection, such as the Organizations referenced by the individual

			// What reference is being requested?
			if( e.PropertyName == "Organizations" )
			{                
				// If user's request is for Organizations object, cast the event args as a CollectionReferenceRequestEventArgs
				CollectionReferenceRequestEventArgs<Organization> requestArgs = e as CollectionReferenceRequestEventArgs<Organization>;
				if(requestArgs != null)
				{

					// Pass the event args to be filled
					organizationAccess.FillOrganizationsByMemberId(requestArgs.ReferenceCollection, ((Individual)sender).Id);
				}
				else // exception thrown if request is not for a CollectionReference Type
				{
					throw new Exception( "When requesting the referenced organization for the Organizations propertythe event args must be of type CollectionReferenceRequestEventArgs." );
				}
			}
		}

		#region Fields

		private Database db;

		/// <summary>
		/// Used by all three SELECT queries. Each name here must match a column that
		/// CreateIndividual reads.
		/// </summary>
		private const string fieldList = "MemberId, Language, MemberNumber, RingNumber, FirstName, LastName, Salutation, Address1, Address2, ZipCode, City, Phone, YearOfBirth, Email";

		#endregion

		#region Other entity access services

		private OrganizationAccess organizationAccess;

		#endregion

		#endregion
	}
}
