/*
 * Loads and saves settings of type T by file name, under GetBasePath.
 */
namespace GalraBexCommon.Interfaces
{
    public interface ISettingSerializer<T>
    {
        T LoadSettings(string file);

        void SaveSettings(T value, string file);

        string GetBasePath();
    }
}
