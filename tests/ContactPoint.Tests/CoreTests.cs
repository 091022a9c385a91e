/*
 * Tests the core's settings. A PluginManagerWrapper gives each plugin a settings section keyed by
 * its ID while sharing the core's other managers. Values set before Shutdown are read back by a
 * new Core on the same folder.
 */
using System;
using System.Linq;
using ContactPoint.Common;
using ContactPoint.Common.PluginManager;
using ContactPoint.Core.PluginManager;
using ContactPoint.Core.PluginManager.Wrappers;
using Xunit;

namespace ContactPoint.Tests
{
    public class CoreTests
    {
        [Fact]
        public void EachPluginHasItsOwnSettingsSectionAndSeesOnlyItself()
        {
            using (var fixture = new CoreFixture())
            {
                // Two wrappers with different plugin IDs set the same key. Each value must land in
                // a section named by its plugin's ID string, and not in the core's own settings.
                var first = new PluginInformation(Guid.NewGuid());
                var firstManager = new PluginManagerWrapper(first, fixture.Core);
                var secondManager = new PluginManagerWrapper(new PluginInformation(Guid.NewGuid()), fixture.Core);

                firstManager.Core.SettingsManager.SetValue("Url", "http://first");
                secondManager.Core.SettingsManager.SetValue("Url", "http://second");

                Assert.Equal("http://first", fixture.Core.SettingsManagerInternal.GetSection(first.ID.ToString()).GetValueOrDefault("Url", ""));
                Assert.Equal("http://first", firstManager.Core.SettingsManager.GetValueOrDefault("Url", ""));
                // The core's own settings never received Url, so the default comes back.
                Assert.Equal("", fixture.Core.SettingsManager.GetValueOrDefault("Url", ""));
                // A wrapper lists only its own plugin and returns itself as the plugin manager,
                // while the contacts manager is the core's.
                Assert.Same(first, firstManager.Plugins.Single());
                Assert.Same(firstManager, firstManager.Core.PluginManager);
                Assert.Same(fixture.Core.ContactsManager, firstManager.Core.ContactsManager);
            }
        }

        [Fact]
        public void SettingsWrittenBeforeShutdownAreReadByTheNextCore()
        {
            using (var fixture = new CoreFixture())
            {
                // A fractional double and a string with angle brackets check that values come back
                // with their type and text intact.
                fixture.Core.SettingsManager.SetValue("Width", 640.5);
                fixture.Core.SettingsManager.SetValue("Title", "Main <window>");
                fixture.Core.Shutdown();

                // A second Core is built on the same folder after the first shut down. A missing
                // key gives the passed default, here 7.
                ICore next = new Core.Core(fixture.Sip, fixture.Folder);

                Assert.Equal(640.5, next.SettingsManager.GetValueOrDefault("Width", 0.0));
                Assert.Equal("Main <window>", next.SettingsManager.GetValueOrDefault("Title", ""));
                Assert.Equal(7, next.SettingsManager.GetValueOrDefault("Missing", 7));
            }
        }
    }
}
