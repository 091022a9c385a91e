/*
 * Maintains the filtered contact list shown in the contacts manager window. The view model listens
 * to the search box's text and to the contacts manager's change event. Either one queues a rebuild
 * on the dispatcher of the thread that created the view model, and rebuilds run nowhere else. A
 * rebuild replaces FilteredContacts with rows for the matching contacts, or for all contacts when
 * the search text is empty. Dispose detaches the handler from the contacts manager.
 */
namespace ContactPoint.BaseDesign.Wpf.Contacts
{
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using ContactPoint.Common;
    using ContactPoint.Common.Contacts;
    using System.Collections.ObjectModel;
    using System.Windows.Threading;

    /// <summary>
    /// Interaction logic for ContactsManagerView.xaml
    /// </summary>
    public partial class ContactsManagerView : Window
    {
        public ContactsManagerView()
        {
            InitializeComponent();
        }
    }

    public class ContactsManagerViewModel : ViewModel, System.IDisposable
    {
        private readonly ICore _core;
        /// <summary>
        /// Captured from the constructing thread. Every rebuild is marshalled through it, so the
        /// dependency property is set on the thread that owns this object.
        /// </summary>
        private volatile Dispatcher _dispatcher;

        public SearchControlViewModel SearchControl { get; private set; }

        public ObservableCollection<ContactItemViewModel> FilteredContacts
        {
            get { return (ObservableCollection<ContactItemViewModel>)GetValue(FilteredContactsProperty); }
            private set { SetValue(FilteredContactsProperty, value); }
        }

        /// <summary>
        /// Registered without default metadata, so FilteredContacts reads null until the first
        /// queued rebuild has run.
        /// </summary>
        public static DependencyProperty FilteredContactsProperty =
            DependencyProperty.Register("FilteredContacts", typeof (ObservableCollection<ContactItemViewModel>),
                                        typeof (ContactsManagerViewModel));

        public ContactsManagerViewModel(ICore core)
        {
            _core = core;
            _dispatcher = Dispatcher.CurrentDispatcher;

            this.SearchControl = new SearchControlViewModel();
            // Only a change to Text triggers a reload; FallbackMode changes, which follow from
            // Text changes, are ignored here.
            this.SearchControl.PropertyChanged += SearchControlPropertyChanged;

            // Subscribing before the initial load means a change arriving first simply queues
            // another rebuild, and each rebuild reads the current contacts.
            _core.ContactsManager.ContactsChanged += ContactsChanged;
            this.ReloadContacts();
        }

        /// <summary>
        /// Stops listening to the core's contacts, so a closed window's view model can be collected.
        /// </summary>
        public void Dispose()
        {
            _core.ContactsManager.ContactsChanged -= ContactsChanged;
        }

        private void SearchControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Text")
            {
                this.ReloadContacts();
            }
        }

        private void ReloadContacts()
        {
            // BeginInvoke returns at once. Several quick changes each queue a full rebuild, and
            // these run in order at DataBind priority.
            _dispatcher.BeginInvoke(new System.Action(DoReloadContacts), DispatcherPriority.DataBind);
        }

        private void DoReloadContacts()
        {
            // FallbackMode is true exactly when the search text is empty, so this branch runs only
            // for a non-empty search.
            if (!this.SearchControl.FallbackMode)
            {
                // Replaces the whole collection instead of editing it in place. Setting the
                // dependency property makes bindings pick up the new list. The match is a
                // case-insensitive substring test on names, company or any tag; a missing name or
                // company matches nothing.
                this.FilteredContacts = new ObservableCollection<ContactItemViewModel>((from x in _core.ContactsManager.Contacts
                                                                                           where (x.FirstName ?? string.Empty).IndexOf(this.SearchControl.Text, 0, System.StringComparison.CurrentCultureIgnoreCase) >= 0
                                                                                                 || (x.MiddleName ?? string.Empty).IndexOf(this.SearchControl.Text, 0, System.StringComparison.CurrentCultureIgnoreCase) >= 0
                                                                                                 || (x.LastName ?? string.Empty).IndexOf(this.SearchControl.Text, 0, System.StringComparison.CurrentCultureIgnoreCase) >= 0
                                                                                                 || (x.Company ?? string.Empty).IndexOf(this.SearchControl.Text, 0, System.StringComparison.CurrentCultureIgnoreCase) >= 0
                                                                                                 || x.Tags.Any(t => t.IndexOf(this.SearchControl.Text, 0, System.StringComparison.CurrentCultureIgnoreCase) >= 0)
                                                                                           select new ContactItemViewModel(_core, x)).ToList());
            }
            else
            {
                // With an empty search there is one row per contact, in the order the contacts
                // manager enumerates them.
                this.FilteredContacts = new ObservableCollection<ContactItemViewModel>((from x in _core.ContactsManager.Contacts
                                                                                       select new ContactItemViewModel(_core, x)).ToList());
            }
        }

        private void ContactsChanged(IContactsChangedEventArgs contactsChangedEventArgs)
        {
            // An event with both lists empty causes no reload, so existing rows keep the values
            // they were built from.
            if (contactsChangedEventArgs.Added.Any() || contactsChangedEventArgs.Removed.Any())
            {
                this.ReloadContacts();
            }
        }

    }
}
