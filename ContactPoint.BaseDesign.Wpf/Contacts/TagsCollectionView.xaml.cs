using System.Windows.Controls;

namespace ContactPoint.BaseDesign.Wpf.Contacts
{
    /// <summary>
    /// Interaction logic for TagsCollectionView.xaml
    /// </summary>
    public partial class TagsCollectionView : ListView
    {
        /// <summary>
        /// The tag list layout comes entirely from the XAML loaded here.
        /// </summary>
        public TagsCollectionView()
        {
            InitializeComponent();
        }
    }
}
