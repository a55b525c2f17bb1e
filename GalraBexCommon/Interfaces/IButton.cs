/*
 * A key: its id, its name and its assigned plugin, with an event for plugin changes.
 */
using GalraBexCommon.Commands;

namespace GalraBexCommon.Interfaces
{
    public interface IButton
    {
        int Id { get; }

        string Name { get; }

        IASDPlugin SelectedPlugin { get; set; }

        event ButtonPluginChagned PluginChanged;
    }
}
