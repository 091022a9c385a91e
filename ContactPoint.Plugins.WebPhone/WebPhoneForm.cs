using System.Windows.Forms;
using ContactPoint.Plugins.WebPhone.Properties;

namespace ContactPoint.Plugins.WebPhone
{
    /// <summary>
    /// The web phone's window: a browser on the address set as "Url" in the plug-in's settings, a
    /// blank page when none is set.
    /// </summary>
    internal class WebPhoneForm : Form
    {
        internal const string UrlSetting = "Url";

        internal string Address { get; private set; }

        public WebPhoneForm(WebPhonePlugin plugin)
        {
            Text = Resources.ButtonText;
            Address = plugin.PluginManager.Core.SettingsManager.GetValueOrDefault(UrlSetting, "about:blank");
            var browser = new WebBrowser {Dock = DockStyle.Fill};
            Controls.Add(browser);
            browser.Navigate(Address);
        }
    }
}
