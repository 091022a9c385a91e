/*
 * Holds a plug-in's GUID and its instance. PluginManager sets Instance afterwards, because the
 * plug-in is built with a wrapper that already holds this object.
 */
using System;
using ContactPoint.Common.PluginManager;

namespace ContactPoint.Core.PluginManager
{
    public class PluginInformation : IPluginInformation
    {
        public Guid ID { get; private set; }

        public IPlugin Instance { get; internal set; }

        public PluginInformation(Guid id)
        {
            ID = id;
        }
    }
}
