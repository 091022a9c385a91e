/*
 * Holds the core services handed to a plugin as settable properties that the creator fills in;
 * Shutdown and Dispose do nothing, so the wrapped services keep their own lifetimes.
 */
using System;
using ContactPoint.Common;
using ContactPoint.Common.Audio;
using ContactPoint.Common.Contacts;
using ContactPoint.Common.PluginManager;
using ContactPoint.Common.SIP;

namespace ContactPoint.Core.PluginManager.Wrappers
{
	internal class CoreWrapper : ICore, IDisposable
	{
		#region ICore implementation

		public ISip Sip { get; set; }

		public ICallManager CallManager { get; set; }

		public IPluginManager PluginManager { get; set; }

		public ISettingsManagerSection SettingsManager { get; set; }

		public IAudio Audio { get; set; }

		public IContactsManager ContactsManager { get; set; }

		#endregion

		#region Shutdown
		/// <summary>
		/// Empty, so calling it through this wrapper leaves the real core running.
		/// </summary>
		public void Shutdown()
		{
		}

		#endregion

		#region IDisposable implementation

		public void Dispose()
		{
		}

		#endregion
	}
}
