/*
 * Marks Swiss champion candidates within a breed group and ranks them. Items are grouped by
 * individual and first animal color, and a best set is picked from each group. The sets are
 * ordered by total rating, and only the top set of each breed is kept. Every item's earlier marks
 * are cleared before the kept sets are flagged, ranked and highlighted.
 */
using System.Collections.Generic;
using System.Linq;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.UI.Wpf.RankingListManagement.SwissChampion
{
  public static class SwissChampionCalculator
  {
    /// <summary>
    /// Minimum number of animals one individual and color needs to form a set.
    /// </summary>
    private const int GroupSize = 4;

    internal static void CalculateAnimals(IEnumerable<AnimalViewModel> animals)
    {
      Calculate(animals, GetBestItems);
    }

    internal static void CalculateRegistrations(IEnumerable<RegistrationViewModel> registrations)
    {
      Calculate(registrations, GetBestItems);
    }

    private static void Calculate<T>(IEnumerable<T> itemsOfBreedGroup, System.Func<IEnumerable<T>, IEnumerable<T>> getBestItems) where T : ItemViewModelBase
    {
      // The query is deferred and first runs in the ranking loop. GroupBy keeps first-seen order,
      // so g.First() is each breed's highest-scoring set.
      IEnumerable<IEnumerable<T>> items =
        itemsOfBreedGroup.GroupBy(a => new { a.Individual, a.FirstAnimalColor })
          .Select(gc => getBestItems(gc))
          .Where(i => i.Any())
          .OrderByDescending(i => i.Sum(a => a.CalculatedRating))
          .GroupBy(i => i.First().Breed)
          .Select(g => g.First());

      // Earlier candidates of the group lose their flag, rank and highlight before it is ranked anew.
      foreach (T item in itemsOfBreedGroup)
      {
        item.IsSwissChampionCandidate = false;
        item.Rank = null;
        item.Unhighlight();
      }

      var highestRank = 0;
      var currentRank = 0;
      double? bestScore = null;

      foreach (IEnumerable<T> item in items)
      {
        currentRank++;
        double? itemSum = item.Sum(g => g.CalculatedRating);

        // Ties share a rank and the next lower total takes its position, so totals 90, 90, 85 give
        // ranks 1, 1, 3.
        if ((itemSum < bestScore && itemSum != null) || bestScore == null)
        {
          highestRank = currentRank;
        }

        foreach (T animal in item)
        {
          animal.IsSwissChampionCandidate = true;
          animal.Rank = highestRank;
          animal.Highlight(highestRank);
        }

        bestScore = itemSum;
      }
    }

    private static IEnumerable<AnimalViewModel> GetBestItems(IEnumerable<AnimalViewModel> source)
    {
      AnimalViewModel[] sorted = source.OrderByDescending(c => c.CalculatedRating).ToArray();
      if (sorted.Length < GroupSize)
      {
        return Enumerable.Empty<AnimalViewModel>();
      }

      // If the top three mix both genders, the fourth-best joins. Otherwise the best animal whose
      // gender differs from the top one's joins. For example, genders M, M, M, M, F yield the
      // three M and the F, and with no such animal there is no set.
      var result = sorted.Take(3).ToList();
      AnimalViewModel firstNotSameSex;
      int distinctSexCount = result.Select(a => a.Gender).Distinct().Count();

      if (distinctSexCount == 2)
      {
        firstNotSameSex = sorted[3];
      }
      else
      {
        string existingSex = result.First().Gender;
        firstNotSameSex = sorted.SkipWhile(a => a.Gender == existingSex).FirstOrDefault();

        if (firstNotSameSex == null)
        {
          return Enumerable.Empty<AnimalViewModel>();
        }
      }

      result.Add(firstNotSameSex);
      return result;
    }

    private static IEnumerable<RegistrationViewModel> GetBestItems(IEnumerable<RegistrationViewModel> source)
    {
      RegistrationViewModel[] sorted = source.OrderByDescending(c => c.CalculatedRating).ToArray();
      // Keeps every registration tied at the top rating.
      return sorted.TakeWhile(c => c.CalculatedRating == sorted.First().CalculatedRating);
    }
  }
}
