/*
 * Registers with Autofac the rating database version, creation and structure upgrade services, the
 * planning database app info access and the restore exhibition info access, each under its
 * interface.
 */
using Wellatix.Klex.BasicDataAccess.Infrastructure;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.DataAccess.Infrastructure;
using Autofac;

namespace Wellatix.Klex.BasicDataAccess
{
    public class BasicDataAccessModule : Module
    {
        /// <summary>
        /// Without a lifetime setting, Autofac creates a new instance on each resolve.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<RatingDbVersionAccess>().As<IRatingDbVersionAccess>();
            builder.RegisterType<RatingDbCreator>().As<IRatingDbCreator>();
            builder.RegisterType<RatingDbStructureUpgrader>().As<IRatingDbStructureUpgrader>();
            builder.RegisterType<PlanningDbWpfAppInfoAccess>().As<IPlanningDbWpfAppInfoAccess>();
            builder.RegisterType<ExhibitionInfoForRestoreAccess>().As<IExhibitionInfoAccess>();
        }
    }
}
