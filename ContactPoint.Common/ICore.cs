/*
 * Gives plug-ins and the UI the core's services: SIP stack, calls, plug-ins, settings, audio and
 * contacts. In Core, Shutdown stops the plug-ins and saves the settings.
 */
using ContactPoint.Common.Audio;
using ContactPoint.Common.Contacts;
using ContactPoint.Common.PluginManager;
using ContactPoint.Common.SIP;

namespace ContactPoint.Common
{
    public interface ICore
    {
        ISip Sip { get; }
        ICallManager CallManager { get; }
        IPluginManager PluginManager { get; }
        ISettingsManagerSection SettingsManager { get; }
        IAudio Audio { get; }
        IContactsManager ContactsManager { get; }
        void Shutdown();
    }
}
