/*
 * Hands out entity accessors, one getter per access interface, so callers depend on these
 * interfaces and not on concrete implementations. IVerbalAccess and the Infrastructure interfaces
 * have no getter here, so callers must obtain those some other way.
 */
namespace Wellatix.Klex.DataAccess
{
    public interface IDataAccessFactory
    {
        IIndividualAccess GetIndividualAccess();
        IOrganizationAccess GetOrganizationAccess();
        IExhibitionAccess GetExhibitionAccess();
        IRoomAccess GetRoomAccess();
        ICategoryAccess GetCategoryAccess();
        IJudgeAccess GetJudgeAccess();
        ICompetitionAccess GetCompetitionAccess();
        IRegistrationAccess GetRegistrationAccess();
        IBoxAccess GetBoxAccess();
        IAnimalAccess GetAnimalAccess();
        ICatalogAccess GetCatalogAccess();
        IPublicationAccess GetPublicationAccess();
        IFormLetterAccess GetFormLetterAccess();
        IVoucherAccess GetVoucherAccess();
        ISwissChampionBreedAccess GetSwissChampionBreedAccess();
        IStandardAccess GetStandardAccess();
        INodeAccess GetNodeAccess();
        IBoxTypeAccess GetBoxTypeAccess();
    }
}
