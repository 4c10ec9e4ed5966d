using System.Windows.Forms;
using CamBam.UI;
using ViewToolbarAddins;

namespace ViewToolbarExample
{
    /// <summary>
    /// Starts the host's stand-in with the plug-in loaded, as the host does at launch.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            MainWindow _mainWindow = new MainWindow();
            ViewToolbarPlugin.InitPlugin(CamBamUI.MainUI);
            Application.Run(_mainWindow);
        }
    }
}
