/*
 * Builds the IButton for a key id and saves a button back.
 */
namespace GalraBexCommon.Interfaces
{
    public interface IButtonManager
    {
        void SaveButton(IButton button);

        IButton CreateButton(int id);
    }
}
