namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    /// <summary>
    /// A generic container for providing values that need to be checkable in user interfaces.
    /// </summary>
    /// <typeparam name="T">The type of value that the container contains.</typeparam>
    public class Checkable<T> : NotifyBase
    {
        /// <summary>
        /// Backing field for IsChecked; the setter raises change notification only when the value
        /// really changes.
        /// </summary>
        private bool _checked;
        public bool IsChecked
        {
            get => _checked;
            set
            {
                // Returning early on an equal value avoids redundant notifications to bound UI.
                if (_checked == value)
                {
                    return;
                }
                _checked = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The wrapped value is fixed at construction; only the checked state changes.
        /// </summary>
        public T Value { get; }

        /// <summary>
        /// Main constructor for the Checkable container.
        /// </summary>
        /// <param name="value">The contained value.</param>
        public Checkable(T value)
        {
            Value = value;
        }
    }
}
