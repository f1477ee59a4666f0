/*
 * Autofac module that wires the client. It first pulls in the basic data access and web modules,
 * then registers storage, database managers, the backup service and the work items.
 * ExhibitionStorage is a single shared instance. BackupRestoreService is exposed only through its
 * interfaces. The exhibition child work items are registered only under their common base type.
 */
using Wellatix.Klex.BasicDataAccess;
using Wellatix.Klex.Client.ExhibitionManagement;
using Wellatix.Klex.Client.ExhibitionManagement.AnimalManagement;
using Wellatix.Klex.Client.ExhibitionManagement.BoxManagement;
using Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement;
using Wellatix.Klex.Client.ExhibitionManagement.ExhibitionDataManagement;
using Wellatix.Klex.Client.ExhibitionManagement.RankingListManagement;
using Wellatix.Klex.Client.ExhibitionManagement.RatingManagement;
using Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement;
using Wellatix.Klex.Client.ExhibitionManagement.StatisticsManagement;
using Wellatix.Klex.Client.ExhibitionDatabases;
using Wellatix.Klex.Client.ExhibitionList;
using Autofac;
using Module = Autofac.Module;

namespace Wellatix.Klex.Client
{
    public class ClientModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterModule<BasicDataAccessModule>();
            builder.RegisterModule<KlexWeb.KlexWebModule>();

            builder.RegisterType<KlexClient>();
            // SingleInstance makes every consumer share one ExhibitionStorage, so the
            // ExhibitionDirectory set in one place is the one BackupRestoreService.CreateBackup
            // zips.
            builder.RegisterType<ExhibitionStorage>().SingleInstance();
            // Registered as its own type, so Autofac can supply the Func<string,
            // PlanningDbManager> factories injected elsewhere, passing the string as a constructor
            // argument.
            builder.RegisterType<PlanningDbManager>();
            builder.RegisterType<RatingDbManager>();
            builder.RegisterType<BackupRestoreService>().AsImplementedInterfaces();

            builder.RegisterType<ExhibitionListWorkItem>();
            builder.RegisterType<ExhibitionWorkItem>();
            // This and the following work items are registered only as ExhibitionChildWorkItem,
            // not as their own types. Autofac therefore yields them together when that service is
            // resolved as a collection.
            builder.RegisterType<ExhibitionDataWorkItem>().As<ExhibitionChildWorkItem>();
            builder.RegisterType<RegistrationListWorkItem>().As<ExhibitionChildWorkItem>();
            builder.RegisterType<BoxListWorkItem>().As<ExhibitionChildWorkItem>();
            builder.RegisterType<RatingWorkItem>().As<ExhibitionChildWorkItem>();
            builder.RegisterType<AnimalListWorkItem>().As<ExhibitionChildWorkItem>();
            builder.RegisterType<RankingListMainWorkItem>().As<ExhibitionChildWorkItem>();
            builder.RegisterType<CatalogProductionWorkItem>().As<ExhibitionChildWorkItem>();
            builder.RegisterType<StatisticsWorkItem>().As<ExhibitionChildWorkItem>();
        }
    }
}
