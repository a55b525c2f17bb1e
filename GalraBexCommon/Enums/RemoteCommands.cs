namespace GalraBexCommon.Enums
{
    /// <summary>
    /// Commands that reach the main view model from outside its windows, such as the tray menu.
    /// </summary>
    public enum RemoteCommands
    {
        OpenUI,
        OpenSettings,
        OpenFeedback,
        OpenAbout,
        OpenPatchNotes,
        OpenNotificationHistory,
        RestartApplication,
        Exit
    }
}
