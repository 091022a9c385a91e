/*
 * A loaded plug-in's identifier paired with its running instance.
 */
using System;

namespace ContactPoint.Common.PluginManager
{
    public interface IPluginInformation
    {
        Guid ID { get; }
        IPlugin Instance { get; }
    }
}
