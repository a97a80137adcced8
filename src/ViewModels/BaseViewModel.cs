/*
 * Base of the view models: properties set through SetProperty raise PropertyChanged only when the
 * value really changes, and InitializeAsync lets navigation hand each new page's view model its
 * parameter.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Almero.Mobile.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        string title = string.Empty;
        public string Title { get { return title; } set { SetProperty(ref title, value); } }

        bool isBusy;
        public bool IsBusy { get { return isBusy; } set { SetProperty(ref isBusy, value); } }

        /// <summary>
        /// Called by NavigationService with the parameter of the navigation.
        /// </summary>
        public virtual Task InitializeAsync(object navigationData)
        {
            return Task.CompletedTask;
        }

        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
            // The static Equals also handles null, so setting null over null raises nothing.
            if (Equals(field, value)) return;
            field = value;
            OnPropertyChanged(propertyName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscriber the event is null and nothing is sent.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
