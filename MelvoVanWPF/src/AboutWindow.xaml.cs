/*
 * Fills the About window with the about text from the resources and a version line built from the
 * executing assembly's version number.
 */
using System.Reflection;
using System.Windows;

namespace MelvoVanWPF
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            txtAbout.Text = Properties.Resources.AboutMelvoVan;
            txtVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
