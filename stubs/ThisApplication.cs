// A stand-in for the host program: its application object, holding the main window.
using System.Windows.Forms;

namespace CamBam
{
    public static class ThisApplication
    {
        public static Form TopWindow;
    }
}
