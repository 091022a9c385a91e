/*
 * Builds the program's services over a given SIP stack and data folder: settings from
 * settings.xml, the call manager, and the contacts manager with the XML address book in
 * contacts.xml. The plug-in manager is created and started last, so every plug-in finds settings,
 * calls and contacts already in place.
 */
using System;
using System.IO;
using ContactPoint.Common;
using ContactPoint.Common.Audio;
using ContactPoint.Common.Contacts;
using ContactPoint.Common.PluginManager;
using ContactPoint.Common.SIP;
using ContactPoint.Core.Contacts;
using ContactPoint.Core.Settings;

namespace ContactPoint.Core
{
    /// <summary>
    /// The program's core: settings, calls and contacts, all kept in one data folder.
    /// </summary>
    public class Core : ICore
    {
        /// <summary>
        /// The fixed identifier under which the XML address book is registered with the contacts
        /// manager.
        /// </summary>
        private static readonly Guid XmlAddressBookId = new Guid("{6A0F2C1E-3B7D-4E59-9C21-8D4F6B2E7A13}");

        public ISip Sip { get; private set; }

        public ICallManager CallManager { get; private set; }

        public IPluginManager PluginManager { get; private set; }

        public ISettingsManagerSection SettingsManager { get; private set; }

        public IAudio Audio { get; private set; }

        public IContactsManager ContactsManager { get; private set; }

        internal SettingsManager SettingsManagerInternal { get; private set; }

        public Core(ISip sip, string dataFolder)
        {
            // Creates the folder if it is missing, and does nothing if it exists.
            Directory.CreateDirectory(dataFolder);
            Sip = sip;
            SettingsManagerInternal = new SettingsManager(Path.Combine(dataFolder, "settings.xml"));
            SettingsManager = SettingsManagerInternal.GetSection("Core");
            CallManager = new CallManager(sip);

            var contactsManager = new Contacts.ContactsManager(this);
            ContactsManager = contactsManager;
            contactsManager.RegisterAddressBook(XmlAddressBookId, new XmlAddressBook(Path.Combine(dataFolder, "contacts.xml")));

            PluginManager = new PluginManager.PluginManager(this);
            PluginManager.Start();
        }

        public void Shutdown()
        {
            // Plug-ins stop before the settings are written, so settings they store while stopping
            // are saved too.
            PluginManager.Stop();
            SettingsManagerInternal.Save();
        }
    }
}
