/*
 * Holds the state of the contact search box: the entered text, a fixed placeholder label, a flag
 * that is set while the text is empty, and a command that clears the text. Setting Text raises a
 * change for Text first and then updates FallbackMode, which raises its own change only when its
 * value flips.
 */
namespace ContactPoint.BaseDesign.Wpf.Contacts
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for SearchControlView.xaml
    /// </summary>
    public partial class SearchControlView : UserControl
    {
        public SearchControlView()
        {
            InitializeComponent();
        }
    }

    public class SearchControlViewModel : ViewModel
    {
        private string _text = string.Empty;
        private bool _fallbackMode;

        public string Text
        {
            get
            {
                return _text;
            }

            set
            {
                if (_text == value)
                {
                    return;
                }

                _text = value;
                NotifyPropertyChanged("Text");

                // For example, typing "a" into an empty box raises Text and then FallbackMode,
                // which goes from true to false. Going on to "ab" raises only Text.
                this.FallbackMode = _text.Length == 0;
            }
        }

        public string DefaultText
        {
            get
            {
                return "Search contacts";
            }
        }

        public bool FallbackMode
        {
            get
            {
                return _fallbackMode;
            }

            private set
            {
                if (value == _fallbackMode)
                {
                    return;
                }

                _fallbackMode = value;
                this.NotifyPropertyChanged("FallbackMode");
            }
        }

        public ICommand ClearCommand { get; private set; }

        public SearchControlViewModel()
        {
            // Matches the initial empty text. The field defaults to false, so this assignment
            // flips it and raises a notification before any listener can be attached.
            this.FallbackMode = true;
            this.ClearCommand = new RelayCommand(x => this.Text = string.Empty);
        }
    }
}
