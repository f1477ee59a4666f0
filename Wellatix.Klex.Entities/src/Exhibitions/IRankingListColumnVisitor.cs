/*
 * AnimalRatingsRankingListColumn reaches Visit; the base column's Accept calls VisitDefault.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
    public interface IRankingListColumnVisitor
	{
		void Visit(AnimalRatingsRankingListColumn column);
		void VisitDefault(RankingListColumnDefinition column);
	}
}
