/*
 * Tests the contacts manager against a contacts.xml in a fixture's temporary folder. Most tests
 * write XML, force reloads through the fixture, and then check the added, changed and removed
 * events, phone lookups, caller names and tags. Edits are made through an editor and committed.
 * After that the tests poll with WaitUntil, reloading each time, rather than assert right after
 * Commit. A nested in-memory address book throws on its first write, which shows that a failed
 * write stays pending and is done again on the next InsertOrUpdate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ContactPoint.Common;
using ContactPoint.Common.Contacts;
using ContactPoint.Core.Contacts;
using Xunit;

namespace ContactPoint.Tests
{
    public class ContactsTests
    {
        /// <summary>
        /// One contact with key k1, default phone 100, a listed phone 200 and tags work and vip.
        /// The change test replaces the text Ivan&lt; with John&lt;, which matches only the first
        /// name, because Ivanov is followed by ov rather than by &lt;.
        /// </summary>
        private const string Ivanov =
            "<contact key='k1'><firstName>Ivan</firstName><middleName>Petrovich</middleName><lastName>Ivanov</lastName>" +
            "<defaultPhone number='100' comment='' /><phone number='200' comment='mobile' /><tag>work</tag><tag>vip</tag></contact>";

        /// <summary>
        /// The first reload runs before the file exists, so the contact arrives on the second one.
        /// Single() fails the test if more or fewer than one contact loaded.
        /// </summary>
        private static IContact LoadIvanov(CoreFixture fixture)
        {
            fixture.Reload();
            fixture.WriteContacts(Ivanov);
            fixture.Reload();
            return fixture.Core.ContactsManager.Contacts.Single();
        }

        [Fact]
        public void ContactsInTheFileLoadAsAddedAndAChangedEntryAsChanged()
        {
            using (var fixture = new CoreFixture())
            {
                fixture.Reload();
                var events = new List<IContactsChangedEventArgs>();
                // Subscribed after the first reload, so only events caused by the written file are
                // collected.
                fixture.Core.ContactsManager.ContactsChanged += events.Add;
                fixture.WriteContacts(Ivanov);
                fixture.Reload();

                IContact contact = events.SelectMany(x => x.Added).Single();
                Assert.Equal("Ivan", contact.FirstName);
                // PhoneNumbers holds only the listed phone 200; the default phone 100 is kept
                // apart from this list.
                Assert.Equal(new[] {"200"}, contact.PhoneNumbers.Select(x => x.Number));
                Assert.Equal(new[] {"work", "vip"}, fixture.Core.ContactsManager.Tags);
                // The instance reported as Added is the one the manager lists, and the changed
                // check below relies on that.
                Assert.Same(contact, fixture.Core.ContactsManager.Contacts.Single());

                events.Clear();
                // Same key k1 with a new first name. The manager must update the existing object
                // in place and report it as Changed, not as Added.
                fixture.WriteContacts(Ivanov.Replace("Ivan<", "John<"));
                fixture.Reload();

                Assert.Same(contact, events.SelectMany(x => x.Changed).Single());
                Assert.Empty(events.SelectMany(x => x.Added));
                Assert.Equal("John", contact.FirstName);
            }
        }

        [Fact]
        public void FindContactByPhoneMatchesDefaultOrListedNumbers()
        {
            using (var fixture = new CoreFixture())
            {
                IContact contact = LoadIvanov(fixture);
                IContactsManager manager = fixture.Core.ContactsManager;

                // Both the default number and a listed number resolve to the contact, while an
                // unknown number and the empty string give null.
                Assert.Same(contact, manager.FindContactByPhone("100"));
                Assert.Same(contact, manager.FindContactByPhone("200"));
                Assert.Null(manager.FindContactByPhone("300"));
                Assert.Null(manager.FindContactByPhone(""));
            }
        }

        [Fact]
        public void IncomingCallsAreNamedAfterTheCallersContact()
        {
            using (var fixture = new CoreFixture())
            {
                LoadIvanov(fixture);
                var calls = new List<ICall>();
                fixture.Core.CallManager.OnIncomingCall += calls.Add;

                // 200 names the call after the contact as last, first and middle name. For 100 the
                // caller name given by SIP wins over the contact. An unknown number with no name
                // gives an empty name.
                fixture.Sip.Ring("200");
                fixture.Sip.Ring("100", "Reception");
                fixture.Sip.Ring("999");

                Assert.Equal(new[] {"Ivanov Ivan Petrovich", "Reception", ""}, calls.Select(x => x.Name));
            }
        }

        [Fact]
        public void ACommittedEditIsWrittenToTheFile()
        {
            using (var fixture = new CoreFixture())
            {
                IContact contact = LoadIvanov(fixture);

                // The change is made on the editor's EditableObject and committed; the assertions
                // below then look for it on the original contact after reloads.
                using (ISafeEditor<IContact> editor = fixture.Core.ContactsManager.EditContact(contact))
                {
                    editor.EditableObject.Company = "Acme";
                    editor.Commit();
                }

                // The file is read through the book, under its lock: Mono refuses a write while the
                // file is open elsewhere, and the failed write would wait for the next one.
                Assert.True(CoreFixture.WaitUntil(() =>
                {
                    fixture.Reload();
                    return contact.Company == "Acme";
                }));
                // Saving the company must keep the tags read from the file and must not add a
                // second contact for the same entry.
                Assert.Equal(new[] {"work", "vip"}, contact.Tags);
                Assert.Single(fixture.Core.ContactsManager.Contacts);
            }
        }

        [Fact]
        public void AContactGoneFromTheFileIsRemovedOnceAndRelinkedWhenItComesBack()
        {
            using (var fixture = new CoreFixture())
            {
                IContact contact = LoadIvanov(fixture);
                IContactsManager manager = fixture.Core.ContactsManager;
                var events = new List<IContactsChangedEventArgs>();
                manager.ContactsChanged += events.Add;

                // An empty contacts element leaves the file with no entries. Two reloads in a row
                // check that the removal is reported once and not again on the second reload.
                fixture.WriteContacts("");
                fixture.Reload();
                fixture.Reload();
                Assert.Same(contact, events.SelectMany(x => x.Removed).Single());
                Assert.Empty(manager.Contacts);
                Assert.Null(manager.FindContactByPhone("100"));

                // The restored entry is taken from the manager again. Editing and committing it
                // must still reach the file and leave exactly one contact.
                fixture.WriteContacts(Ivanov);
                fixture.Reload();
                IContact back = manager.Contacts.Single();
                using (ISafeEditor<IContact> editor = manager.EditContact(back))
                {
                    editor.EditableObject.Company = "Acme";
                    editor.Commit();
                }
                Assert.True(CoreFixture.WaitUntil(() =>
                {
                    fixture.Reload();
                    return back.Company == "Acme";
                }));
                Assert.Single(manager.Contacts);
            }
        }

        [Fact]
        public void ABooksContactWithNullFieldsIsComparedOnReloadAndSkippedByPhoneLookups()
        {
            using (var fixture = new CoreFixture())
            {
                // A second address book, registered through the concrete manager, holds a contact
                // whose middle name and default phone are null.
                var book = new FailingOnceAddressBook();
                var info = new ContactInfo {Key = "m1", FirstName = "Anna", MiddleName = null, DefaultPhoneNumber = null};
                book.Contacts.Add(info);
                ((ContactsManager)fixture.Core.ContactsManager).RegisterAddressBook(Guid.NewGuid(), book);
                fixture.Reload();
                var events = new List<IContactsChangedEventArgs>();
                fixture.Core.ContactsManager.ContactsChanged += events.Add;

                // Changing a field on the same info object makes the next reload compare old and
                // new values. That comparison must cope with the null fields and report one
                // change. The lookup for 999 must pass over the contact that has no default phone.
                info.Note = "met at the fair";
                fixture.Reload();

                Assert.Equal("met at the fair", events.SelectMany(x => x.Changed).Single().Note);
                Assert.Null(fixture.Core.ContactsManager.FindContactByPhone("999"));
            }
        }

        [Fact]
        public void ACommittedNewContactIsWrittenAndLoadedOnTheNextReload()
        {
            using (var fixture = new CoreFixture())
            {
                fixture.Reload();
                IContactsManager manager = fixture.Core.ContactsManager;

                // The phone comes from CreatePhone and is set as the default, and the new contact
                // carries one tag.
                using (ISafeEditor<IContact> editor = manager.CreateContact())
                {
                    editor.EditableObject.FirstName = "Anna";
                    IContactPhone phone = manager.CreatePhone();
                    phone.Number = "300";
                    editor.EditableObject.DefaultPhoneNumber = phone;
                    editor.EditableObject.Tags.Add("family");
                    editor.Commit();
                }

                // Polls until a reload finds number 300. The manager's tag list then holds just
                // the new contact's tag.
                Assert.True(CoreFixture.WaitUntil(() =>
                {
                    fixture.Reload();
                    return manager.FindContactByPhone("300") != null;
                }));
                Assert.Equal("Anna", manager.FindContactByPhone("300").FirstName);
                Assert.Equal(new[] {"family"}, manager.Tags);
            }
        }

        [Fact]
        public void AWriteThatThrowsIsDoneAgainOnTheNextInsertOrUpdate()
        {
            // Runs without a fixture and uses the book directly, with each contact's Id mapped
            // through MapKey to the key that DoInsertOrUpdate receives.
            var book = new FailingOnceAddressBook();
            var first = new VirtualContact();
            var second = new VirtualContact();
            book.MapKey(first.Id, "first");
            book.MapKey(second.Id, "second");

            // The first write throws, so the operation stays queued: Pending reaches 1 and nothing
            // is written.
            book.InsertOrUpdate(first);
            Assert.True(CoreFixture.WaitUntil(() => book.Pending == 1));
            Assert.Empty(book.Written);

            // This call also runs the queued write again, so both keys end up written. Their order
            // is not fixed, hence the sort.
            book.InsertOrUpdate(second);
            Assert.True(CoreFixture.WaitUntil(() => book.Written.Count == 2));
            Assert.Equal(new[] {"first", "second"}, book.Written.OrderBy(x => x));
        }

        /// <summary>
        /// Keeps contacts in a list the test fills, and records the key of each write. Only the
        /// first write throws an IOException.
        /// </summary>
        private class FailingOnceAddressBook : AddressBook
        {
            public readonly List<string> Written = new List<string>();
            public readonly List<IContactInfo> Contacts = new List<IContactInfo>();
            private int _failures = 1;

            public int Pending
            {
                get
                {
                    // Counted under a lock on the list, since the test reads it while writes may
                    // still be running.
                    lock (PendingOperations)
                    {
                        return PendingOperations.Count;
                    }
                }
            }

            public override bool ReadOnly
            {
                get { return false; }
            }

            public override IEnumerable<IContactInfo> GetContacts()
            {
                return Contacts;
            }

            protected override void DoInsertOrUpdate(string key, IContactInfo contact)
            {
                // _failures starts at 1: the first call decrements it to 0 and throws, and later
                // calls take it to -1, -2 and so on and write. Interlocked keeps the count right
                // if writes run on several threads.
                if (Interlocked.Decrement(ref _failures) >= 0)
                {
                    throw new IOException("disk full");
                }
                // Locked because the test reads Written while writes may run on other threads.
                lock (Written)
                {
                    Written.Add(key);
                }
            }

            protected override void DoRemoveContact(string key, IContactInfo contact)
            {
            }
        }
    }
}
