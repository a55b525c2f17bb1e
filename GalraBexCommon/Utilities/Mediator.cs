using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraBexCommon.Utilities
{
    /// <summary>
    /// Passes messages of type T from a sender type to every handler registered for that sender.
    /// </summary>
    public class Mediator<T>
    {
        private readonly Dictionary<Type, List<Action<T>>> _handlers = new Dictionary<Type, List<Action<T>>>();

        public static Mediator<T> Instance { get; } = new Mediator<T>();

        public void Register<TSender>(Action<T> handler)
        {
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(typeof(TSender), out var handlers))
                {
                    _handlers[typeof(TSender)] = handlers = new List<Action<T>>();
                }
                handlers.Add(handler);
            }
        }

        /// <summary>
        /// Calls the handlers on the caller's thread.
        /// </summary>
        public void Notify<TSender>(T message)
        {
            List<Action<T>> handlers;
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(typeof(TSender), out handlers))
                    return;
                handlers = handlers.ToList();
            }
            handlers.ForEach(handler => handler(message));
        }
    }
}
