/*
 * Keeps contacts in one XML file whose root holds one contact element per contact, identified by
 * its key attribute. Every read and write loads the whole file afresh under a lock, so nothing
 * from the file stays in memory between calls; a missing file reads as an empty contacts root. A
 * write replaces or appends the element for its key and saves the whole document back. ToXml and
 * ToContactInfo are the two halves of one mapping, so a field added to one must be added to the
 * other.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ContactPoint.Common.Contacts;

namespace ContactPoint.Core.Contacts
{
    /// <summary>
    /// The program's address book: every contact in one XML file, each under its key.
    /// </summary>
    public class XmlAddressBook : AddressBook
    {
        private readonly string _fileName;
        /// <summary>
        /// Serializes this instance's load-change-save cycles so two writers cannot interleave and
        /// lose each other's change; it does not cover other instances or processes using the same
        /// file.
        /// </summary>
        private readonly object _fileLock = new object();

        public XmlAddressBook(string fileName)
        {
            _fileName = fileName;
            Name = "Contacts";
        }

        public override bool ReadOnly
        {
            get { return false; }
        }

        public override IEnumerable<IContactInfo> GetContacts()
        {
            lock (_fileLock)
            {
                // ToList builds the contacts while the lock is held; a lazy Select would run after
                // the lock is released. A file with no contact elements gives an empty list.
                return Load().Root.Elements("contact").Select(ToContactInfo).ToList();
            }
        }

        protected override void DoInsertOrUpdate(string key, IContactInfo contact)
        {
            lock (_fileLock)
            {
                // The file is reread on every write, so what another writer saved before this call
                // is kept rather than overwritten.
                XDocument document = Load();
                XElement element = ToXml(key, contact);
                // Matching uses only the key attribute; if the file holds several elements for one
                // key, only the first is replaced and the others stay.
                XElement existing = Find(document, key);
                if (existing != null)
                {
                    existing.ReplaceWith(element);
                }
                else
                {
                    // A key with no element yet is appended at the end of the root, so an insert
                    // and an update share this one path.
                    document.Root.Add(element);
                }
                // The whole document is rewritten, even when only one contact changed.
                document.Save(_fileName);
            }
        }

        protected override void DoRemoveContact(string key, IContactInfo contact)
        {
            lock (_fileLock)
            {
                XDocument document = Load();
                XElement existing = Find(document, key);
                if (existing != null)
                {
                    existing.Remove();
                    // The file is saved only when an element was removed, so removing an unknown
                    // key from a book with no file creates no file.
                    document.Save(_fileName);
                }
            }
        }

        private XDocument Load()
        {
            // With no file, a bare contacts root stands in for an empty book; the file is first
            // written on the first insert.
            return File.Exists(_fileName) ? XDocument.Load(_fileName) : new XDocument(new XElement("contacts"));
        }

        private static XElement Find(XDocument document, string key)
        {
            // The string cast gives null for an element without a key attribute, so such an
            // element never matches a non-null key.
            return document.Root.Elements("contact").FirstOrDefault(x => (string)x.Attribute("key") == key);
        }

        private static XElement ToXml(string key, IContactInfo contact)
        {
            // A null text field becomes an empty element, because XElement ignores null content: a
            // null FirstName is written as <firstName /> and reads back as "". A null
            // DefaultPhoneNumber leaves out defaultPhone altogether, since PhoneToXml returns
            // null. The phone, e-mail and tag sequences become repeated child elements.
            return new XElement("contact", new XAttribute("key", key),
                                new XElement("firstName", contact.FirstName),
                                new XElement("middleName", contact.MiddleName),
                                new XElement("lastName", contact.LastName),
                                new XElement("company", contact.Company),
                                new XElement("jobTitle", contact.JobTitle),
                                new XElement("country", contact.Country),
                                new XElement("state", contact.State),
                                new XElement("city", contact.City),
                                new XElement("street", contact.Street),
                                new XElement("postalCode", contact.PostalCode),
                                new XElement("note", contact.Note),
                                PhoneToXml("defaultPhone", contact.DefaultPhoneNumber),
                                contact.PhoneNumbers.Select(x => PhoneToXml("phone", x)),
                                contact.Emails.Select(x => new XElement("email", new XAttribute("address", x.Email ?? string.Empty),
                                                                        new XAttribute("comment", x.Comment ?? string.Empty))),
                                contact.Tags.Select(x => new XElement("tag", x)));
        }

        private static XElement PhoneToXml(string name, IContactPhone phone)
        {
            // A null number or comment is written as an empty attribute, so a stored phone always
            // has both attributes.
            return phone == null
                       ? null
                       : new XElement(name, new XAttribute("number", phone.Number ?? string.Empty),
                                      new XAttribute("comment", phone.Comment ?? string.Empty));
        }

        private static ContactInfo ToContactInfo(XElement element)
        {
            // Every missing element or attribute reads as an empty string, so a file that lacks
            // some fields still loads with no null text fields.
            var contact = new ContactInfo
                              {
                                  Key = (string)element.Attribute("key") ?? string.Empty,
                                  FirstName = (string)element.Element("firstName") ?? string.Empty,
                                  MiddleName = (string)element.Element("middleName") ?? string.Empty,
                                  LastName = (string)element.Element("lastName") ?? string.Empty,
                                  Company = (string)element.Element("company") ?? string.Empty,
                                  JobTitle = (string)element.Element("jobTitle") ?? string.Empty,
                                  Country = (string)element.Element("country") ?? string.Empty,
                                  State = (string)element.Element("state") ?? string.Empty,
                                  City = (string)element.Element("city") ?? string.Empty,
                                  Street = (string)element.Element("street") ?? string.Empty,
                                  PostalCode = (string)element.Element("postalCode") ?? string.Empty,
                                  Note = (string)element.Element("note") ?? string.Empty
                              };
            // The default phone is read as its own ContactPhone, separate from the objects in
            // PhoneNumbers, even when it holds the same number as one of them.
            if (element.Element("defaultPhone") != null)
            {
                contact.DefaultPhoneNumber = ToPhone(element.Element("defaultPhone"));
            }
            foreach (XElement phone in element.Elements("phone"))
            {
                contact.PhoneNumbers.Add(ToPhone(phone));
            }
            foreach (XElement email in element.Elements("email"))
            {
                contact.Emails.Add(new ContactEmail
                                       {
                                           Email = (string)email.Attribute("address") ?? string.Empty,
                                           Comment = (string)email.Attribute("comment") ?? string.Empty
                                       });
            }
            foreach (XElement tag in element.Elements("tag"))
            {
                // Value joins the element's text, so an empty tag element loads as an empty
                // string.
                contact.Tags.Add(tag.Value);
            }
            return contact;
        }

        private static ContactPhone ToPhone(XElement element)
        {
            return new ContactPhone
                       {
                           Number = (string)element.Attribute("number") ?? string.Empty,
                           Comment = (string)element.Attribute("comment") ?? string.Empty
                       };
        }
    }
}
