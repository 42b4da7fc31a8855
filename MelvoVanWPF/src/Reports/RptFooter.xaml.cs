using System.Windows.Controls;

namespace MelvoVanWPF.Reports
{
    /// <summary>
    /// Interaction logic for RptFooter.xaml
    /// </summary>
    public partial class RptFooter : UserControl
    {
        public RptFooter()
        {
            InitializeComponent();
            // The DataContext is the text itself.
            txtFooter.BindTextBlockNoConv(".");
        }
    }
}
