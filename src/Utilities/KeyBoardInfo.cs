/*
 * Carries the firmware and hardware strings that StreamDeckKeyListener fills in and publishes.
 */
using System;

namespace GalraBex.Utilities
{
    public class KeyBoardInfo
    {
        public string Firmware { get; set; } // Firmware Version
        public string Hardware { get; set; }
    }
}
