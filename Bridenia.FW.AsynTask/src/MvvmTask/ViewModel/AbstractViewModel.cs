using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Bridenia.FW.MvvmTask.ViewModel
{
    /// <summary>
    /// Base of the view models: change notices for the properties bound to a view
    /// </summary>
    public abstract class AbstractViewModel : INotifyPropertyChanged
    {
        private string m_displayName;

        /// <summary>
        /// Event raised when a property is changed on a component.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Name shown for this view model
        /// </summary>
        public string DisplayName
        {
            get
            {
                return m_displayName;
            }
            set
            {
                SetProperty(ref m_displayName, value, "DisplayName");
            }
        }

        /// <summary>
        /// Return model
        /// </summary>
        public abstract AbstractViewModel GetThisSelf();

        /// <summary>
        /// Initialize attributes to initial status. The constructor does not call it, so a
        /// derived class calls it once its own members exist.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Raise the change notice of a property by name
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raise the change notice of the property in the expression () => Property
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            OnPropertyChanged(ViewModelHelper.GetPropertyName(propertyExpression));
        }

        /// <summary>
        /// Store the value and raise the change notice; return true when the value changed
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// As SetProperty, but an empty value stores the fallback value
        /// </summary>
        protected bool SetPropertySafe(ref string field, string value, string fallback, string propertyName)
        {
            return SetProperty(ref field, string.IsNullOrEmpty(value) ? fallback : value, propertyName);
        }
    }
}
