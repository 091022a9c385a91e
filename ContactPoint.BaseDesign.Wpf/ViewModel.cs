using System.ComponentModel;
using System.Windows;

namespace ContactPoint.BaseDesign.Wpf
{
    /// <summary>
    /// Base of every view model: dependency properties, and change notices for plain ones.
    /// </summary>
    public abstract class ViewModel : DependencyObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
