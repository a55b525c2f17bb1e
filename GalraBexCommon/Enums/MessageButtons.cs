namespace GalraBexCommon.Enums
{
    /// <summary>
    /// YesNo shows No as the first button and Yes as the second.
    /// </summary>
    public enum MessageButtons
    {
        Ok,
        YesNo
    }
}
