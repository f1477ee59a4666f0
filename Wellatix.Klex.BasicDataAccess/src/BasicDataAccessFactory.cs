/*
 * Builds one SQLite-backed Database from a planning and a rating database path and hands out data
 * access objects that share it. The constructor is private, so Create is the only way to get a
 * factory. Each Get method returns a new access object over that same Database; nothing is cached
 * between calls. CreateConnection is a separate static helper that builds a SQLite connection for
 * a database file.
 */
using System;
using Wellatix.Klex.BasicDataAccess.SQLite;
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.BasicDataAccess.MasterData;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SQLite;

namespace Wellatix.Klex.BasicDataAccess
{
    public class BasicDataAccessFactory : IDataAccessFactory
    {
        private readonly Database db;

        private BasicDataAccessFactory(Database db)
        {
            this.db = db;
        }

        /// <summary>
        /// The connection is returned unopened; the caller opens and disposes it.
        /// </summary>
        public static SQLiteConnection CreateConnection(string dbPath)
        {
            return new SQLiteConnection(SQLiteDatabase.SQLiteConnectionString(dbPath));
        }

        /// <summary>
        /// The rating path is passed to SQLiteDatabase first and the planning path second, the
        /// reverse of this method's parameter order.
        /// </summary>
        public static BasicDataAccessFactory Create(string planningDatabasePath, string ratingDatabasePath)
        {
            var db = new SQLiteDatabase(ratingDatabasePath, planningDatabasePath);
            return new BasicDataAccessFactory(db);
        }

        public IIndividualAccess GetIndividualAccess()
        {
            return new IndividualAccess(this.db);
        }

        public IOrganizationAccess GetOrganizationAccess()
        {
            return new OrganizationAccess(this.db);
        }

        public IJudgeAccess GetJudgeAccess()
        {
            return new JudgeAccess(this.db);
        }

        public IExhibitionAccess GetExhibitionAccess()
        {
            return new ExhibitionAccess(this.db);
        }

        public IStandardAccess GetStandardAccess()
        {
            return new StandardAccess(this.db);
        }

        public INodeAccess GetNodeAccess()
        {
            return new NodeAccess(this.db);
        }

        public ICompetitionAccess GetCompetitionAccess()
        {
            return new CompetitionAccess(this.db);
        }

        public IRoomAccess GetRoomAccess()
        {
            return new RoomAccess(this.db);
        }

        public ICategoryAccess GetCategoryAccess()
        {
            return new CategoryAccess(this.db);
        }

        public IBoxTypeAccess GetBoxTypeAccess()
        {
            return new BoxTypeAccess(this.db);
        }

        public IRegistrationAccess GetRegistrationAccess()
        {
            return new RegistrationAccess(this.db);
        }

        public IBoxAccess GetBoxAccess()
        {
            return new BoxAccess(this.db);
        }

        /// <summary>
        /// A new AnimalAccess on each call, which builds its parameter names again from the shared
        /// Database.
        /// </summary>
        public IAnimalAccess GetAnimalAccess()
        {
            return new AnimalAccess(this.db);
        }

        public ICatalogAccess GetCatalogAccess()
        {
            return new CatalogAccess(this.db);
        }

        public IFormLetterAccess GetFormLetterAccess()
        {
            return new FormLetterAccess(this.db);
        }

        public IVoucherAccess GetVoucherAccess()
        {
            return new VoucherAccess(this.db);
        }

        public ISwissChampionBreedAccess GetSwissChampionBreedAccess()
        {
            return new SwissChampionBreedAccess(this.db);
        }

        public IPublicationAccess GetPublicationAccess()
        {
            return new PublicationAccess(this.db);
        }

        public event EventHandler<DataEventArgs> DataAccessCreated;
    }
}
