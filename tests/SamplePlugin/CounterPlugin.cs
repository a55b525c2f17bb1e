using System;
using System.Runtime.Serialization;
using GalraBexCommon.Interfaces;

namespace SamplePlugin
{
    /// <summary>
    /// A plugin interface of the DLL's own; only the classes that implement it are plugins.
    /// </summary>
    public interface ICountingPlugin : IASDPlugin
    {
        int Count { get; }
    }

    /// <summary>
    /// Counts the presses of its key; the count is saved with the key.
    /// </summary>
    [DataContract]
    public class CounterPlugin : ICountingPlugin
    {
        [DataMember]
        public int Count { get; set; }

        public string Name => "Counter";

        public Action Execute => () =>
        {
            Count++;
            ValueChanged?.Invoke();
        };

        public event Action ValueChanged;

        public IASDPlugin Clone()
        {
            return new CounterPlugin { Count = Count };
        }

        public void Initialize()
        {
        }

        public bool IsDeactivated()
        {
            return false;
        }
    }
}
