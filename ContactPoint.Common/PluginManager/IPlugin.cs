/*
 * A loaded plug-in: the UI elements it offers and its Stop hook.
 */
using System.Collections.Generic;

namespace ContactPoint.Common.PluginManager
{
    public interface IPlugin
    {
        IEnumerable<IPluginUIElement> UIElements { get; }
        void Stop();
    }
}
