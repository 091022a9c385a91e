/*
 * Looks in the program's base folder for assemblies matching the plug-in file pattern, creates
 * every concrete IPlugin type found in them, and keeps each one with its GUID. Start does all the
 * loading in one pass and then raises Started; Stop calls each plug-in's Stop and raises Stopped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ContactPoint.Common;
using ContactPoint.Common.PluginManager;
using ContactPoint.Core.PluginManager.Wrappers;

namespace ContactPoint.Core.PluginManager
{
    /// <summary>
    /// Loads the plug-in assemblies beside the program and gives each plug-in its own
    /// PluginManagerWrapper.
    /// </summary>
    internal class PluginManager : IPluginManager
    {
        /// <summary>
        /// Matched against file names in the base folder, for example
        /// ContactPoint.Plugins.WebPhone.dll.
        /// </summary>
        private const string PluginFilesPattern = "ContactPoint.Plugins.*.dll";

        private readonly Core _core;
        private readonly List<PluginInformation> _plugins = new List<PluginInformation>();

        public PluginManager(Core core)
        {
            _core = core;
        }

        public ICore Core
        {
            get { return _core; }
        }

        public IEnumerable<IPluginInformation> Plugins
        {
            get { return _plugins; }
        }

        #region IService implementation

        public event ServiceStartedDelegate Started;
        public event ServiceStoppedDelegate Stopped;

        public bool IsStarted { get; private set; }

        public void Start()
        {
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, PluginFilesPattern))
            {
                // Every concrete class that implements IPlugin is created, so each needs a public
                // constructor that accepts the wrapper. A load or construction failure escapes
                // Start and leaves the remaining files unloaded.
                foreach (Type type in Assembly.LoadFrom(file).GetTypes().Where(x => typeof(IPlugin).IsAssignableFrom(x) && !x.IsAbstract))
                {
                    // type.GUID comes from the class's Guid attribute, as on WebPhonePlugin; a
                    // class without one gets a generated value.
                    var pluginInformation = new PluginInformation(type.GUID);
                    pluginInformation.Instance = (IPlugin)Activator.CreateInstance(type, new PluginManagerWrapper(pluginInformation, _core));
                    _plugins.Add(pluginInformation);
                }
            }
            IsStarted = true;
            if (Started != null)
            {
                Started.Invoke(this);
            }
        }

        public void Stop()
        {
            foreach (PluginInformation plugin in _plugins)
            {
                plugin.Instance.Stop();
            }
            IsStarted = false;
            if (Stopped != null)
            {
                Stopped.Invoke(this, string.Empty);
            }
        }

        #endregion
    }
}
