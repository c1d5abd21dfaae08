/*
 * Abstract base for WPF view models that raises PropertyChanged and marks the object as modified.
 * Derived classes call OnPropertyChanged, which checks the name and then sets IsModified. MyCursor
 * notifies on its own path, so cursor changes leave IsModified untouched. Subscribers to
 * GrayVeilVisibleAsked and GrayVeilHiddenAsked are called through GrayVeilVisible and
 * GrayVeilHidden.
 */
namespace Home.Common {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Input;

    public abstract class BaseViewModel : INotifyPropertyChanged {
        #region Fields
        private Cursor _myCursor = Cursors.Arrow;
        private bool _isModified = false;
        #endregion // Fields

        #region Constructor

        protected BaseViewModel() { }

        #endregion // Constructor

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private event EventHandler<MyEventArgs> _grayVeilVisibleAsked;
        /// <summary>
        /// Custom accessors forward to the private event so that code in this class can raise it
        /// through the backing field.
        /// </summary>
        public event EventHandler<MyEventArgs> GrayVeilVisibleAsked {
            add {
                this._grayVeilVisibleAsked += value;
            }
            remove {
                this._grayVeilVisibleAsked -= value;
            }
        }
        private event EventHandler<MyEventArgs> _grayVeilHiddenAsked;
        public event EventHandler<MyEventArgs> GrayVeilHiddenAsked {
            add {
                this._grayVeilHiddenAsked += value;
            }
            remove {
                this._grayVeilHiddenAsked -= value;
            }
        }


        // Informe qu'il faut afficher un voile
        public void GrayVeilVisible() {
            // Each raise sends this object as sender with a fresh MyEventArgs; with no subscribers
            // nothing happens.
            if (this._grayVeilVisibleAsked != null)
                this._grayVeilVisibleAsked(this, new MyEventArgs());
        }

        // Informe qu'il faut masquer le voile
        public void GrayVeilHidden() {
            if (this._grayVeilHiddenAsked != null)
                this._grayVeilHiddenAsked(this, new MyEventArgs());
        }

        /// <summary>
        /// Plain flag with no notification; in this class only OnPropertyChanged sets it, and only
        /// to true, so callers must clear it themselves.
        /// </summary>
        public bool IsModified {
            get { return _isModified; }
            set {
                _isModified = value;
            }
        }

        public Cursor MyCursor {
            get { return _myCursor; }
            set {
                // Assigning the same Cursor again raises nothing.
                if (value != _myCursor) {
                    _myCursor = value;
                    // Copying the delegate to a local avoids a null call if the last handler
                    // unsubscribes between the check and the invoke.
                    PropertyChangedEventHandler handler = this.PropertyChanged;
                    if (handler != null)
                        handler(this, new PropertyChangedEventArgs("MyCursor"));
                }
            }
        }
        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected virtual void OnPropertyChanged(string propertyName) {
            // In debug builds an unknown name fails the assertion before any handler is called.
            this.VerifyPropertyName(propertyName);

            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null) {
                // The flag is set only when someone is listening, so changes made with no
                // subscribers leave IsModified false.
                if (this.IsModified == false) {
                    this.IsModified = true;
                }

                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        /// <summary>
        /// Tells the debugger to step over this helper rather than into it.
        /// </summary>
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName) {
            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null) {
                string msg = "Invalid property name: " + propertyName;
                Debug.Fail(msg);
            }
        }
        #endregion // INotifyPropertyChanged Members
    }
}
