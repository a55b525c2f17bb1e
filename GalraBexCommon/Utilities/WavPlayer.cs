using System.Media;

namespace GalraBexCommon.Utilities
{
    public static class WavPlayer
    {
        /// <summary>
        /// Plays the embedded wave resource "&lt;assembly name&gt;.&lt;name&gt;.wav" of T's assembly.
        /// </summary>
        public static void Play<T>(string name)
        {
            var assembly = typeof(T).Assembly;
            using (var stream = assembly.GetManifestResourceStream($"{assembly.GetName().Name}.{name}.wav"))
            using (var player = new SoundPlayer(stream))
            {
                player.PlaySync();
            }
        }
    }
}
