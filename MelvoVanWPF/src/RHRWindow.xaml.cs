/*
 * A WPF window whose constructor only loads its XAML-defined content.
 */
namespace MelvoVanWPF {

    /// <summary>
    /// RHRWindow
    /// </summary>
    public partial class RHRWindow : System.Windows.Window {

        public RHRWindow() {
            InitializeComponent();
        }
    }
}
