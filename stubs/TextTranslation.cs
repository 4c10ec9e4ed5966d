// A stand-in for the host program's text translation; this host has one language.
namespace CamBam.Util
{
    public static class TextTranslation
    {
        public static string Translate(string text)
        {
            return text;
        }
    }
}
