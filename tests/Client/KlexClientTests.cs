using System.Threading.Tasks;
using NSubstitute;
using Wellatix.Klex.Client;
using Xunit;

namespace Wellatix.Klex.Tests.Client
{
    public class KlexClientTests
    {
        private readonly ClientHarness harness = new ClientHarness();

        [Fact]
        public async Task StartShowsTheShellWithTheExhibitionList()
        {
            await harness.Client.Start();

            harness.Shell.Received().Start();
            harness.Shell.Received().ShowInContentArea(harness.ExhibitionListView);
            harness.Shell.NavigationView.Received(1).AddItem(Arg.Is<INavigationItem>(i => i.Text == "exhibitions"));
        }
    }
}
