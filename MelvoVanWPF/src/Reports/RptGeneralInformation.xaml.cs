/*
 * Binds each text block of the report's general-information section to the field of its
 * DataContext whose path matches the block's name, such as txtAnalyst to Analyst.
 */
using System.Windows.Controls;
using System.Windows.Data;

namespace MelvoVanWPF.Reports
{
    /// <summary>
    /// Interaction logic for RptGeneralInformation.xaml: the analysis' descriptive fields.
    /// </summary>
    public partial class RptGeneralInformation : UserControl
    {
        public RptGeneralInformation()
        {
            // InitializeComponent must run first, as it creates the txt fields that every binding
            // below uses.
            InitializeComponent();
            txtAnalysisName.BindTextBlockNoConv("AnalysisName");
            txtProjectName.BindTextBlockNoConv("ProjectName");
            // Only the date gets a plain Binding, with StringFormat "d" so it shows as a short
            // date without a time.
            txtAnalysisDate.SetBinding(TextBlock.TextProperty, new Binding("AnalysisDate") { StringFormat = "d" });
            txtAnalyst.BindTextBlockNoConv("Analyst");
            txtAgency.BindTextBlockNoConv("Agency");
            txtState.BindTextBlockNoConv("State");
            txtRegion.BindTextBlockNoConv("Region");
            txtJurisdiction.BindTextBlockNoConv("Jurisdiction");
            txtProjectNumber.BindTextBlockNoConv("ProjectNumber");
            txtHighway.BindTextBlockNoConv("Highway");
            txtComments.BindTextBlockNoConv("Comments");
        }
    }
}
