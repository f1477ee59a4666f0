/*
 * Fills an Exhibitor from one data reader row and sets up on-demand loading of its related
 * individual. InitExhibitor copies the member id, the order counts and the pickup flags, then
 * subscribes the exhibitor's ReferenceRequest event. The handler answers a request for the
 * "Individual" property by loading it by the exhibitor's id, through an IndividualAccess built on
 * the same Database.
 */
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;

namespace Wellatix.Klex.BasicDataAccess
{
    class ExhibitorAccess
    {
        private IndividualAccess individualAccess;

        public ExhibitorAccess(Database db)
        {
            this.individualAccess = new IndividualAccess(db);
        }

        internal void InitExhibitor(IDataReader reader, Exhibitor exhibitor)
        {
            exhibitor.Id = DataUtil.GetGuid(reader, "MemberId");
            exhibitor.CatalogOrderCount = DataUtil.LongAsInt(reader, "Orders_CatalogOrderCount");
            exhibitor.SouvenirMedalOrderCount = DataUtil.LongAsInt(reader, "Orders_SouvenirMedalOrderCount");
            exhibitor.CatalogByEmail = DataUtil.LongAsBool(reader, "Orders_CatalogByEmail");
            exhibitor.IsCatalogPickedUp = DataUtil.LongAsBool(reader, "IsCatalogPickedUp");
            exhibitor.IsSouvenirMedalPickedUp = DataUtil.LongAsBool(reader, "IsSouvenirMedalPickedUp");
            // The handler is attached once per call, so each exhibitor passed here gets its own
            // subscription to this instance's handler.
            exhibitor.ReferenceRequest += Exhibitor_ReferenceRequest;
        }

        private void Exhibitor_ReferenceRequest(object sender, ReferenceRequestEventArgs e)
        {
            Exhibitor exhibitor = (Exhibitor)sender;
            // Requests for any other property name leave the event args untouched; for
            // "Individual" the args must be ObjectReferenceRequestEventArgs or the cast throws.
            if (e.PropertyName == "Individual")
            {
                ((ObjectReferenceRequestEventArgs)e).ReferenceObject = this.individualAccess.GetIndividualById(exhibitor.Id);
            }
        }
    }
}
