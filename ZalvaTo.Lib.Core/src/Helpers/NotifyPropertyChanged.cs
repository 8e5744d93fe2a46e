/*
 * Derived properties call GetPropertyValue and SetPropertyValue without a name; CallerMemberName
 * supplies the property's own name, which keys the value store.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZalvaTo.Lib.Core.Helpers
{
    /// <summary>
    /// INotifyPropertyChanged base that keeps property values by the caller's name.
    /// </summary>
    public abstract class NotifyPropertyChanged : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected T GetPropertyValue<T>(T defaultValue = default(T), [CallerMemberName] string propertyName = null)
        {
            // A property never set returns defaultValue without storing it, so asking with 5 keeps
            // returning 5 until a set.
            return _values.TryGetValue(propertyName, out object value) ? (T)value : defaultValue;
        }

        protected void SetPropertyValue<T>(T value, [CallerMemberName] string propertyName = null)
        {
            // object.Equals copes with nulls. Setting 3 twice raises PropertyChanged once, and the
            // first set always raises, even to the default.
            if (_values.TryGetValue(propertyName, out object current) && Equals(current, value))
            {
                return;
            }

            _values[propertyName] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
