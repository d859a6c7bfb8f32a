/*
 * Checks that a freshly built app manager for the delay analyzer product reports no licence when
 * run under the tests.
 */
using Framework;
using Xunit;

namespace Da.Tests.FrameworkLibrary
{
    public class AppManagerTests
    {
        [Fact]
        public void The_licence_check_refuses()
        {
            var appManager = new AppManager(KeyLibrary.Products.DelayAnalyzer, "0.14.0", "Belrovel Delay Analyzer", "https://belrovel.example/support/get_license.php");
            Assert.False(appManager.IsLicensed);
        }
    }
}
