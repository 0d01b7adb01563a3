using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace WelvaTix
{
    /// <summary>
    /// Base of the view models. Each property keeps its value under its own name, and Set announces
    /// the change to bound controls. No other public member, so XmlSerializer writes only the
    /// properties of the view model itself.
    /// </summary>
    [Serializable]
    public class BindableClass : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        protected T Get<T>([CallerMemberName] string propertyName = null)
        {
            object value;
            return values.TryGetValue(propertyName, out value) ? (T)value : default(T);
        }

        protected void Set<T>(T value, [CallerMemberName] string propertyName = null)
        {
            values[propertyName] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Copies every public read/write property into target, an object of the same type.
        /// </summary>
        public void CopyTo(BindableClass target)
        {
            foreach (var property in GetType().GetProperties())
            {
                if (property.CanRead && property.CanWrite)
                {
                    property.SetValue(target, property.GetValue(this, null), null);
                }
            }
        }
    }
}
