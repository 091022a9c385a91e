/*
 * Tests the web phone plugin that a fixture's core loads: its ID and per-plugin wrapper, the
 * single window its UI element opens, and the address the window takes from the plugin's settings.
 * Windows are found through Application.OpenForms, so a form counts only while it is open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ContactPoint.Common.PluginManager;
using ContactPoint.Core.PluginManager.Wrappers;
using ContactPoint.Plugins.WebPhone;
using Xunit;

namespace ContactPoint.Tests
{
    public class WebPhoneTests
    {
        private static WebPhoneForm[] OpenWebPhones()
        {
            return Application.OpenForms.OfType<WebPhoneForm>().ToArray();
        }

        [Fact]
        public void ThePluginManagerLoadsTheWebPhoneWithItsOwnWrapper()
        {
            using (var fixture = new CoreFixture())
            {
                // Single() also checks that this is the one plugin the core loads.
                IPluginInformation information = fixture.Core.PluginManager.Plugins.Single();
                var plugin = Assert.IsType<WebPhonePlugin>(information.Instance);

                Assert.Equal(new Guid("3C1E5B77-9A2D-4F0B-8E64-2D7A1C9F5B30"), information.ID);
                Assert.IsType<PluginManagerWrapper>(plugin.PluginManager);
                Assert.Same(information, plugin.PluginManager.Plugins.Single());
            }
        }

        [Fact]
        public void TheItemOpensOneWindowUntilItIsClosedAndShutdownClosesIt()
        {
            using (var fixture = new CoreFixture())
            {
                IPluginUIElement element = fixture.Core.PluginManager.Plugins.Single().Instance.UIElements.Single();

                // Executing again while the window is open reuses it. After Close, a new window is
                // made, and Shutdown closes that one.
                element.Execute(null);
                WebPhoneForm first = OpenWebPhones().Single();
                element.Execute(null);
                Assert.Same(first, OpenWebPhones().Single());

                first.Close();
                Assert.Empty(OpenWebPhones());
                element.Execute(null);
                Assert.NotSame(first, OpenWebPhones().Single());

                fixture.Core.Shutdown();
                Assert.Empty(OpenWebPhones());
            }
        }

        [Fact]
        public void TheWindowOpensTheAddressInThePluginsSettings()
        {
            using (var fixture = new CoreFixture())
            {
                IPluginInformation information = fixture.Core.PluginManager.Plugins.Single();
                ((WebPhonePlugin)information.Instance).PluginManager.Core.SettingsManager.SetValue("Url", "http://127.0.0.1:8088/phone");

                // Opened after Url was set through the plugin's own wrapper, so the window's
                // Address shows the value from the plugin's section.
                information.Instance.UIElements.Single().Execute(null);

                Assert.Equal("http://127.0.0.1:8088/phone", OpenWebPhones().Single().Address);
            }
        }
    }
}
