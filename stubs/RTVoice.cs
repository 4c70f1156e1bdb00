// Stand-in for the Crosstales RTVoice text-to-speech plug-in: the text is printed as a `speak:` line.
namespace Crosstales.RTVoice
{
    public class Voice
    {
        public string name;
    }

    public static class Speaker
    {
        public static Voice VoiceForName(string name) => string.IsNullOrEmpty(name) ? null : new Voice { name = name };

        public static void Speak(string text, UnityEngine.AudioSource source = null, Voice voice = null, bool speakImmediately = true, float rate = 1f, float pitch = 1f, float volume = 1f, string outputFile = "") =>
            UnityEngine.Engine.Print("speak: " + text);
    }
}
