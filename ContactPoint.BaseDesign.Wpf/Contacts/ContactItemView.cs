/*
 * Builds the rows of the contact list and the per-number rows used by the editor. A
 * ContactItemViewModel turns one contact into a display name, a parenthesised company and a single
 * number to dial. It also offers commands to dial that number through the core's call manager or
 * to open an edit window for the contact. A ContactPhoneViewModel wraps one phone and dials its
 * number.
 */
namespace ContactPoint.BaseDesign.Wpf.Contacts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using ContactPoint.Common;
    using ContactPoint.Common.Contacts;

    public class ContactItemViewModel : ViewModel
    {
        public String Name { get; set; }
        public String Company { get; set; }
        public String DefaultPhoneNumber { get; set; }

        public IEnumerable<string> Tags { get; private set; }

        public ICommand DialCommand { get; private set; }

        public ICommand ShowContactEditor { get; private set; }

        public ContactItemViewModel(ICore core, IContact contact)
        {
            // Joins last, first and middle names with spaces and trims the ends. For example,
            // "Smith", "Ann" and a null middle name give "Smith Ann ", which is trimmed to "Smith
            // Ann". An empty inner part leaves a double space that Trim does not remove.
            this.Name = string.Format("{0} {1} {2}", contact.LastName, contact.FirstName, contact.MiddleName).Trim();
            this.Company = !string.IsNullOrEmpty(contact.Company)
                               ? string.Format("({0})", contact.Company)
                               : string.Empty;

            this.Tags = contact.Tags;

            // Prefers the default phone when it has a number and otherwise falls back to the first
            // entry of PhoneNumbers. With neither, DefaultPhoneNumber stays null and the dial
            // command's predicate returns false.
            if(contact.DefaultPhoneNumber != null && !string.IsNullOrEmpty(contact.DefaultPhoneNumber.Number))
            {
                this.DefaultPhoneNumber = string.Format("{0}", contact.DefaultPhoneNumber.Number);
            }
            else if(contact.PhoneNumbers.Count > 0)
            {
                this.DefaultPhoneNumber = string.Format("{0}", contact.PhoneNumbers.First().Number);
            }

            // The can-execute predicate reads DefaultPhoneNumber each time it runs instead of
            // capturing its value here.
            this.DialCommand = new RelayCommand(x =>
                                                    {
                                                        core.CallManager.MakeCall(this.DefaultPhoneNumber);
                                                    },
                                                x => this.DefaultPhoneNumber != null && !string.IsNullOrEmpty(this.DefaultPhoneNumber));

            this.ShowContactEditor = new RelayCommand(x =>
                                                          {
                                                              // Each invocation opens a new non-modal window with
                                                              // its own editor view model, and earlier windows
                                                              // stay open. The window's position is restored from
                                                              // settings before it is shown and saved when it
                                                              // closes.
                                                              ContactEditView window = new ContactEditView();
                                                              window.DataContext = new ContactEditViewModel(contact, core.CallManager);
                                                              window.Closing +=
                                                                  (sender, args) => WindowHelper.SavePosition(window, core.SettingsManager);
                                                              WindowHelper.SetPosition(window, core.SettingsManager);
                                                              window.Show();
                                                          });
        }
    }

    public class ContactPhoneViewModel : ViewModel
    {
        private readonly ICallManager _callManager;

        public ICommand DialCommand { get; private set; }

        public string Number { get; set; }

        public string Comment { get; set; }

        public ContactPhoneViewModel(IContactPhone contactPhone, ICallManager callManager)
        {
            _callManager = callManager;

            this.Number = contactPhone.Number;
            this.Comment = contactPhone.Comment;

            // Dials the number read from the phone object, not this view model's Number property,
            // so assigning Number does not change what is dialed.
            this.DialCommand = new RelayCommand(x => _callManager.MakeCall(contactPhone.Number));
        }

    }
}
