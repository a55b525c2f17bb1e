namespace GalraBexCommon.Enums
{
    /// <summary>
    /// The first button answers ResponseOne, the second ResponseTwo; None when the window was
    /// closed otherwise.
    /// </summary>
    public enum MessageResponse
    {
        None,
        ResponseOne,
        ResponseTwo,
        YES = ResponseTwo
    }
}
