/*
 * Gives one plugin a narrowed view of the core: a plugin list holding only that plugin, plus a
 * CoreWrapper that shares the core's services but uses plugin-scoped settings.
 */
using System.Collections.Generic;
using ContactPoint.Common;
using ContactPoint.Common.PluginManager;

namespace ContactPoint.Core.PluginManager.Wrappers
{
	internal class PluginManagerWrapper : IPluginManager
	{
		public ICore Core { get; private set; }

		public IEnumerable<IPluginInformation> Plugins { get; private set; }

		public PluginManagerWrapper(IPluginInformation pluginInformation, Core core)
		{
			Plugins = new IPluginInformation[] {pluginInformation};

			// Settings come from the section named by the plugin ID's string form, and
			// PluginManager points back here, so the plugin sees only itself.
			Core = new CoreWrapper
			{
				Audio = core.Audio,
				CallManager = core.CallManager,
				PluginManager = this,
				SettingsManager = core.SettingsManagerInternal.GetSection(pluginInformation.ID.ToString()),
				ContactsManager = core.ContactsManager,
				Sip = core.Sip
			};
		}

		#region IService implementation

		public event ServiceStartedDelegate Started;
		public event ServiceStoppedDelegate Stopped;

		public void Start()
		{
		}

		public void Stop()
		{
		}

		/// <summary>
		/// Always true; Start and Stop do nothing and never raise Started or Stopped.
		/// </summary>
		public bool IsStarted => true;

		#endregion
	}
}
