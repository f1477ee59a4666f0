using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// Base of all entities: change notification, and an undo of the [Editable] properties
    /// through Backup and Restore.
    /// </summary>
    public abstract class Entity : INotifyPropertyChanged, IBackupable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public abstract bool IsNew { get; }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores the value and notifies only when it differs from the field.
        /// </summary>
        protected void SetAndNotify<T>(T value, ref T field, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// A property that is not loaded yet is left out of a backup, so that reading it does not
        /// load it.
        /// </summary>
        protected virtual bool IsPropertyLoaded(string propertyName)
        {
            return true;
        }

        private IEnumerable<PropertyInfo> EditableProperties
        {
            get { return GetType().GetProperties().Where(p => p.IsDefined(typeof(EditableAttribute), true)); }
        }

        /// <summary>
        /// A settable property is saved by value; a read-only one, such as a collection, by its
        /// own backup.
        /// </summary>
        public virtual object Backup()
        {
            var backup = new Dictionary<PropertyInfo, object>();
            foreach (var property in EditableProperties.Where(p => IsPropertyLoaded(p.Name)))
            {
                var value = property.GetValue(this);
                backup[property] = property.CanWrite ? value : (value as IBackupable)?.Backup();
            }
            return backup;
        }

        public virtual void Restore(object backup)
        {
            foreach (var entry in (Dictionary<PropertyInfo, object>)backup)
            {
                if (entry.Key.CanWrite)
                {
                    entry.Key.SetValue(this, entry.Value);
                }
                else if (entry.Value != null)
                {
                    ((IBackupable)entry.Key.GetValue(this)).Restore(entry.Value);
                }
            }
        }
    }
}
