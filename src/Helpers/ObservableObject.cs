using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DorleDex.Helpers
{
    /// <summary>
    /// Base of the models and view models: SetProperty stores a value and raises PropertyChanged
    /// only when the value differs from the stored one.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        public void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
