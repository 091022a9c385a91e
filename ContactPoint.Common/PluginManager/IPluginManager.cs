/*
 * A startable service that lists the loaded plug-ins and gives them the core.
 */
using System.Collections.Generic;

namespace ContactPoint.Common.PluginManager
{
    public interface IPluginManager : IService
    {
        ICore Core { get; }
        IEnumerable<IPluginInformation> Plugins { get; }
    }
}
