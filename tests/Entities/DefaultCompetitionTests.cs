using System.Linq;
using Wellatix.Klex.Entities;
using Xunit;

namespace Wellatix.Klex.Tests.Entities
{
    public class DefaultCompetitionTests
    {
        [Fact]
        public void RanksAwardsAndChampionsPerColour()
        {
            var show = new SampleShow();
            var competition = show.Competition;
            competition.AwardDistribution = MedalDistribution.ByRank;
            competition.GoldCode = "G";
            competition.GoldValue = 1;
            competition.SilverCode = "S";
            competition.SilverValue = 2;
            competition.BreedChampionCode = "RS";
            competition.BreedChampionAnimalMin = 1;
            competition.ColorChampionCode = "FS";
            competition.ColorChampionAnimalMin = 1;
            var entries = new[]
            {
                show.Register(show.Red, "A", 1, 96), show.Register(show.Red, "B", 2, 96), show.Register(show.Red, "C", 3, 94),
                show.Register(show.Blue, "D", 4, 95), show.Register(show.Blue, "E", 5, 93),
            }.Select(r => new DefaultRegistrationCompetition(r, competition)).ToList();

            competition.CalculateRanks(entries);
            competition.CalculateBreedAndColorChampions(entries);

            Assert.Equal(new int?[] { 1, 1, 2, 1, 2 }, entries.Select(e => e.Rank));
            Assert.Equal(new Award?[] { Award.Gold, Award.Gold, Award.Silver, Award.Gold, Award.Silver }, entries.Select(e => e.Award));
            var flags = entries.Select(e => e.Registration.FirstBox.Animals[0].GetAnimalCompetitionByCompetition(competition))
                .Select(ac => ac == null ? "-" : (ac.IsBreedChampion ? "B" : "") + (ac.IsColorChampion ? "C" : ""));
            Assert.Equal("B,B,-,C,-", string.Join(",", flags));
        }
    }
}
