/*
 * Gives each test a Core over its own SIP object and a unique temporary folder, with helpers to
 * write contacts.xml, run a reload on demand and poll for a condition. Reload reaches private
 * members of ContactsManager by reflection. It waits for running reloads, calls the timer
 * callback, then waits for the reloads that callback started. Dispose shuts the core down before
 * deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ContactPoint.Core.Contacts;
using ContactPoint.Stubs;

namespace ContactPoint.Tests
{
    /// <summary>
    /// A Core on the stub SIP and a temporary data folder, as the program joins them.
    /// </summary>
    public sealed class CoreFixture : IDisposable
    {
        /// <summary>
        /// A new GUID in N format, 32 hex digits, gives each fixture its own folder, so tests share
        /// no files.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "cp-tests-" + Guid.NewGuid().ToString("N"));
        public readonly StubSip Sip = new StubSip();
        public readonly Core.Core Core;

        public CoreFixture()
        {
            Core = new Core.Core(Sip, Folder);
        }

        public string ContactsFile
        {
            get { return Path.Combine(Folder, "contacts.xml"); }
        }

        public void WriteContacts(string contacts)
        {
            File.WriteAllText(ContactsFile, "<contacts>" + contacts + "</contacts>");
        }

        /// <summary>
        /// Runs one reload of every address book, as the manager's timer does, and waits for it.
        /// </summary>
        public void Reload()
        {
            // Waiting first stops a reload still running from earlier from overlapping the one
            // started here.
            WaitForReloads();
            typeof(ContactsManager).GetMethod("ReloadTimer", BindingFlags.Instance | BindingFlags.NonPublic)
                                   .Invoke(Core.ContactsManager, new object[] {null});
            WaitForReloads();
        }

        private void WaitForReloads()
        {
            // The tasks are copied under the dictionary's lock, then waited on outside it, so the
            // lock is not held while waiting.
            var tasks = (Dictionary<Guid, Task>)typeof(ContactsManager)
                .GetField("_addressBooksUpdatesInProgress", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(Core.ContactsManager);
            Task[] running;
            lock (tasks)
            {
                running = tasks.Values.ToArray();
            }
            Task.WaitAll(running);
        }

        public static bool WaitUntil(Func<bool> condition)
        {
            // Checks up to 100 times with 50 ms sleeps, about five seconds in all, then returns
            // one last check, so a condition that never holds gives false instead of hanging.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            return condition();
        }

        public void Dispose()
        {
            // Shutdown first, then the folder and everything in it is deleted.
            Core.Shutdown();
            Directory.Delete(Folder, true);
        }
    }
}
