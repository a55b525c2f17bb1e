/*
 * One version with its list of changes, as PatchNoteWindow shows them.
 */
namespace GalraBexCommon.Structs
{
    public struct PatchNote
    {
        public PatchNote(string version, string[] changes)
        {
            Version = version;
            Changes = changes;
        }

        public string Version { get; }

        public string[] Changes { get; }
    }
}
