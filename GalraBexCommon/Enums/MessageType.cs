/*
 * Kind of notice, stored as the Type of a KeyboardNotificationWindow.
 */
namespace GalraBexCommon.Enums
{
    public enum MessageType
    {
        None,
        Info,
        Information,
        Success,
        Warning,
        Error,
        Question
    }
}
