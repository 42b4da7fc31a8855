using System.Windows.Controls;

namespace MelvoVanWPF.Reports
{
    /// <summary>
    /// Interaction logic for RptHeader.xaml
    /// </summary>
    public partial class RptHeader : UserControl
    {
        public RptHeader()
        {
            InitializeComponent();
            // The DataContext is the text itself.
            txtHeader.BindTextBlockNoConv(".");
        }
    }
}
