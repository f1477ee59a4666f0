/*
 * Ranks every entry of one competition and gives one entry an other award, saving both through the
 * registration access. It then saves gold and silver for the first two entries and reloads
 * everything to check that ranks, awards and the competition's medal counts persisted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Wellatix.Klex.Entities;
using Xunit;
using static Wellatix.Klex.Tests.DataAccess.TestDatabases;

namespace Wellatix.Klex.Tests.DataAccess
{
    /// <summary>
    /// Saves the ranks and awards of registrations as the ranking list does.
    /// </summary>
    public class RegistrationTests
    {
        [Fact]
        public async Task SavesRanksAndAwardsAndCountsTheMedals()
        {
            using (var db = await CreateAsync())
            {
                // The local function reads from the databases on every call, so the second call
                // sees only what was saved, not the edited objects.
                List<DefaultRegistrationCompetition> RabbitShowEntries() => db.LoadRegistrations().SelectMany(r => r.Competitions)
                    .OfType<DefaultRegistrationCompetition>().Where(rc => rc.Competition.Id == SampleId("C0", 1)).ToList();
                var entries = RabbitShowEntries();
                for (int i = 0; i < entries.Count; i++)
                {
                    entries[i].Rank = i + 1;
                }
                entries[2].OtherAward = "Ehrenpreis";
                // Update takes the whole registrations. The awards go separately through
                // UpdateRegistrationCompetitionsAward with only the first two entries, so the
                // other three stay without an award.
                db.Factory.GetRegistrationAccess().Update(entries.Select(e => e.Registration));
                entries[0].Award = Award.Gold;
                entries[1].Award = Award.Silver;
                db.Factory.GetRegistrationAccess().UpdateRegistrationCompetitionsAward(entries.Take(2));

                entries = RabbitShowEntries();
                Assert.Equal(new int?[] { 1, 2, 3, 4, 5 }, entries.Select(e => e.Rank));
                Assert.Equal(new Award?[] { Award.Gold, Award.Silver, null, null, null }, entries.Select(e => e.Award));
                Assert.Equal("Ehrenpreis", entries[2].OtherAward);
                var competition = (DefaultCompetition)entries[0].Competition;
                // The two saved awards give one gold and one silver, with zero bronze.
                Assert.Equal(new int?[] { 1, 1, 0 }, new[] { competition.GoldCount, competition.SilverCount, competition.BronzeCount });
            }
        }
    }
}
