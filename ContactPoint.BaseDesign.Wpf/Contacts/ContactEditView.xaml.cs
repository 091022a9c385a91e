/*
 * Provides a contact-editing window and the view model behind it. The view model takes a snapshot
 * of one contact when it is constructed. Scalar fields are copied into its own properties, and
 * each phone becomes a ContactPhoneViewModel that dials through the supplied call manager. Emails
 * and tags are copied into new observable collections. Changes to the copied properties, or to
 * which items a collection holds, therefore don't reach the contact object by themselves.
 */
namespace ContactPoint.BaseDesign.Wpf.Contacts
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using ContactPoint.Common;
    using ContactPoint.Common.Contacts;

    /// <summary>
    /// Interaction logic for ContactEditView.xaml
    /// </summary>
    public partial class ContactEditView : Window
    {
        public ContactEditView()
        {
            InitializeComponent();
        }
    }

    public class ContactEditViewModel : ViewModel
    {
        /// <summary>
        /// Reference to the contact the properties below were copied from.
        /// </summary>
        private IContact _contact;

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public string Company { get; set; }

        public string JobTitle { get; set; }

        private string Country { get; set; }

        private string State { get; set; }

        private string City { get; set; }

        private string Street { get; set; }

        private string PostalCode { get; set; }

        /// <summary>
        /// One view model per phone number of the contact, in the contact's order, each with its
        /// own dial command.
        /// </summary>
        public ObservableCollection<ContactPhoneViewModel> PhoneNumbers
        {
            get;
            private set;
        }

        public ObservableCollection<IContactEmail> Emails
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the contact's phone object itself rather than a ContactPhoneViewModel, so it is
        /// never reference-equal to an item in PhoneNumbers.
        /// </summary>
        public IContactPhone DefaultPhoneNumber { get; set; }

        public ObservableCollection<string> Tags { get; private set; }

        public string Note { get; set; }

        public ICommand SaveCommand { get; private set; }

        public ContactEditViewModel(IContact contact, ICallManager callManager)
        {
            _contact = contact;

            this.FirstName = _contact.FirstName;
            this.MiddleName = _contact.MiddleName;
            this.LastName = _contact.LastName;
            this.Company = _contact.Company;
            this.JobTitle = _contact.JobTitle;
            this.Country = _contact.Country;
            this.State = _contact.State;
            this.City = _contact.City;
            this.Street = _contact.Street;
            this.PostalCode = _contact.PostalCode;
            this.DefaultPhoneNumber = _contact.DefaultPhoneNumber;
            this.Note = _contact.Note;

            // Every phone view model receives the same callManager, so dialing from the editor
            // goes through that one manager.
            this.PhoneNumbers =
                new ObservableCollection<ContactPhoneViewModel>(
                    _contact.PhoneNumbers.Select(x => new ContactPhoneViewModel(x, callManager)));
            // Only the list is new; it holds the same email objects as the contact.
            this.Emails = new ObservableCollection<IContactEmail>(_contact.Emails);
            this.Tags = new ObservableCollection<string>(_contact.Tags);
        }

    }
}
