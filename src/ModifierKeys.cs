/*
 * Bit flags for keyboard modifiers that combine with OR, e.g. Alt | Control = 3.
 */
using System;


namespace GalraBex
{
    [Flags]
    public enum ModifierKeys : uint
    {
        None = 0x0000,
        Alt = 0x0001,
        Control = 0x0002,
        Shift = 0x0004,
        Win = 0x0008
    }
}
