/*
 * Gives derived types change notification: OnPropertyChanged raises PropertyChanged, by default
 * with the calling member's name, and SendPropertyChange lets outside code raise it for any name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace JALRANIX.DALTATRO.Common.API
{
    public class NotifyBase : INotifyPropertyChanged
    {
        //Implement INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        public void SendPropertyChange(string propName)
        {
            OnPropertyChanged(propName);
        }

        protected void OnPropertyChanged([CallerMemberName] string propName = null)
        {
            // With no subscribers the event is null, so nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }
}
