/*
 * Raises PropertyChanged for data binding: ObservableObject's SetProperty stores a value and
 * notifies under the caller's property name, and Message exposes one string field through two
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace BindingSourceLib
{
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T field, T value,
            [CallerMemberName] string propName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            PropertyChanged?.Invoke(this,
                new PropertyChangedEventArgs(propName));
        }
    }

    public class Message : ObservableObject
    {
        private string msg;
        public string Msg
        {
            get { return msg; }
            set { SetProperty(ref msg, value); }
        }
        /// <summary>
        /// Shares the msg field with Msg, yet a change made here is announced as Msg2, not Msg.
        /// </summary>
        public string Msg2
        {
            get { return msg; }
            set { SetProperty(ref msg, value); }
        }
    }

}
