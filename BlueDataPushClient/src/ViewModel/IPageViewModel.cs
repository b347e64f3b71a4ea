using System.ComponentModel;

namespace BlueDataPushClient.ViewModel
{
    /// <summary>
    /// Base of the view models: a page name and property change notification
    /// </summary>
    public class IPageViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }

        /// <summary>
        /// The name must match the bound property exactly. With no subscribers, PropertyChanged is
        /// null and nothing is raised.
        /// </summary>
        protected void RaisePropertyChangedEvent(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
