using System;
using System.Runtime.Serialization;
using GalraBexCommon.Interfaces;

namespace SamplePlugin
{
    /// <summary>
    /// Counts the presses of its key; the count is saved with the key.
    /// </summary>
    [DataContract]
    public class CounterPlugin : IASDPlugin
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
