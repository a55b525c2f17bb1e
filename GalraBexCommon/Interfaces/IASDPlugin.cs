using System;

namespace GalraBexCommon.Interfaces
{
    /// <summary>
    /// A key action loaded from a DLL in the Plugins folder; each key holds its own clone.
    /// </summary>
    public interface IASDPlugin
    {
        string Name { get; }

        Action Execute { get; }

        event Action ValueChanged;

        IASDPlugin Clone();

        void Initialize();

        bool IsDeactivated();
    }
}
