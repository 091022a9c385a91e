using System.Collections.Generic;
using System.Runtime.InteropServices;
using ContactPoint.Common.PluginManager;

namespace ContactPoint.Plugins.WebPhone
{
    /// <summary>
    /// The web phone: one UI element that opens a window on the address in this plug-in's settings.
    /// </summary>
    [Guid("3C1E5B77-9A2D-4F0B-8E64-2D7A1C9F5B30")]
    public class WebPhonePlugin : IPlugin
    {
        private readonly WebPhoneUiElement _uiElement;

        public IPluginManager PluginManager { get; private set; }

        public WebPhonePlugin(IPluginManager pluginManager)
        {
            PluginManager = pluginManager;
            _uiElement = new WebPhoneUiElement(this);
        }

        public IEnumerable<IPluginUIElement> UIElements
        {
            get { return new IPluginUIElement[] {_uiElement}; }
        }

        public void Stop()
        {
            _uiElement.CloseForm();
        }
    }
}
