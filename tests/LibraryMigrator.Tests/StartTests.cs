using System.Collections.Generic;
using System.Linq;
using HostStandIn;
using LibraryMigrator.Classes;
using Xunit;

namespace LibraryMigrator.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheCommandOpensTheWindowListingTheRegisteredLibraries()
        {
            TestHost.StartSignedIn();
            TestHost.LoadLibraries("Passives.SchLib", "Passives.PcbLib");
            List<string> listed = null;
            TestWindow.Run(string.Empty, window =>
            {
                listed = window.Get<IEnumerable<SelectLibraryBinding>>("selectLibraryBindingList").Select(i => i.LibraryName).ToList();
                Assert.True(window.Get<DevExpress.XtraBars.Ribbon.BackstageViewTabItem>("bvtiSelectLibraries").Enabled);
            });
            Assert.Equal(new[] { "Passives.PcbLib", "Passives.SchLib" }, listed.OrderBy(i => i));
        }
    }
}
