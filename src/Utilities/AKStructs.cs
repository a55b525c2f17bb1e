/*
 * Declares two callback signatures, one taking an integer and one taking nothing.
 */
namespace GalraBex.Utilities
{
    public delegate void NotifyListener(int info);
    public delegate void SettingsChanged();
}
