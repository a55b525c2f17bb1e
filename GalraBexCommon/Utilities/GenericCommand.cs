using System;

namespace GalraBexCommon.Utilities
{
    /// <summary>
    /// A RelayCommand whose parameter is cast to T.
    /// </summary>
    public class GenericCommand<T> : RelayCommand
    {
        public GenericCommand(Action<T> execute, Predicate<T> canExecute = null)
            : base(o => execute((T)o), canExecute == null ? (Predicate<object>)null : o => canExecute((T)o))
        {
        }
    }
}
