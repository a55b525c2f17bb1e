namespace GalraBexCommon.Commands
{
    /// <summary>
    /// Raised by a button when the plugin assigned to it changes.
    /// </summary>
    public delegate void ButtonPluginChagned();
}
