using System.Windows.Controls;

namespace MelvoVanWPF.UserControls
{
    /// <summary>
    /// Interaction logic for UCSummary.xaml
    /// </summary>
    public partial class UCSummary : UserControl
    {
        public UCSummary()
        {
            // Builds parentSP and txtObservedTotal; they are unusable before this runs.
            InitializeComponent();
        }
    }
}
