using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Wellatix.Klex.BasicDataAccess;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.DataAccess.Infrastructure;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Tests.DataAccess
{
    /// <summary>
    /// An exhibition folder in a temp folder, as the program keeps one: planning.sqlite built from
    /// the stand-in server's data (stubs/KlexWebServer/Data: PlanningDatabase.sql and
    /// SampleExhibition.sql) and rating.sqlite created through the IRatingDbCreator of a container
    /// with 001's BasicDataAccessModule, then the IDataAccessFactory over both. Dispose deletes
    /// the folder.
    /// </summary>
    internal sealed class TestDatabases : IDisposable
    {
        public static readonly Guid ExhibitionId = SampleId("E0", 1);

        private readonly string root = Path.Combine(Path.GetTempPath(), "klex-tests-" + Guid.NewGuid().ToString("N"));

        private TestDatabases()
        {
            Folder = Path.Combine(root, ExhibitionId.ToString(), "0001");
            Directory.CreateDirectory(Folder);
            var builder = new ContainerBuilder();
            builder.RegisterModule<BasicDataAccessModule>();
            Container = builder.Build();
        }

        public string Folder { get; }

        public string PlanningPath => Path.Combine(Folder, "planning.sqlite");

        public string RatingPath => Path.Combine(Folder, "rating.sqlite");

        /// <summary>
        /// Resolves IRatingDbCreator, IRatingDbStructureUpgrader, IRatingDbVersionAccess,
        /// IPlanningDbWpfAppInfoAccess and IExhibitionInfoAccess.
        /// </summary>
        public IContainer Container { get; }

        public IDataAccessFactory Factory { get; private set; }

        public static async Task<TestDatabases> CreateAsync()
        {
            var databases = new TestDatabases();
            try
            {
                CreatePlanningDatabase(databases.PlanningPath);
                await databases.Container.Resolve<IRatingDbCreator>().CreateRatingDatabase(databases.RatingPath);
                databases.Factory = BasicDataAccessFactory.Create(databases.PlanningPath, databases.RatingPath);
                return databases;
            }
            catch
            {
                databases.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Writes the sample exhibition's planning database to the path.
        /// </summary>
        public static void CreatePlanningDatabase(string path)
        {
            var data = Path.Combine(Path.GetDirectoryName(typeof(TestDatabases).Assembly.Location), "Data");
            using (var connection = BasicDataAccessFactory.CreateConnection(path))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = File.ReadAllText(Path.Combine(data, "PlanningDatabase.sql")) + File.ReadAllText(Path.Combine(data, "SampleExhibition.sql"));
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// An id of the sample exhibition by the kind and number of its legend, e.g. ("A0", 2) is
        /// A0000000-0000-0000-0000-000000000002, the pigeon standard.
        /// </summary>
        public static Guid SampleId(string kind, int number) => new Guid(kind.PadRight(8, '0') + "-0000-0000-0000-" + number.ToString("D12"));

        /// <summary>
        /// The caption text in the language, e.g. Caption(standard.NameCaptions, "fr").
        /// </summary>
        public static string Caption(IEnumerable<Caption> captions, string language) => captions.Single(c => c.LanguageId == language).Text;

        /// <summary>
        /// A freshly read exhibition and its registrations (ordered by standard, unit, number); the
        /// exhibition is each registration's Exhibition.
        /// </summary>
        public List<Registration> LoadRegistrations()
        {
            var registrations = new List<Registration>();
            Factory.GetRegistrationAccess().FillRegistrationsByExhibition(registrations, Factory.GetExhibitionAccess().GetExhibition());
            return registrations;
        }

        public void Dispose()
        {
            Container.Dispose();
            try
            {
                Directory.Delete(root, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
