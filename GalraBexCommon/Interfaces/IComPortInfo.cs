/*
 * Describes an available COM port by its name, unique name and port.
 */
namespace GalraBexCommon.Interfaces
{
    public interface IComPortInfo
    {
        string Name { get; }

        string UniqueName { get; }

        string Port { get; }
    }
}
