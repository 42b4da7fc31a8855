using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Documents;

namespace MelvoVanWPF
{
    /// <summary>
    /// Interaction logic for ReportPreview.xaml
    /// </summary>
    public partial class ReportPreview : Window
    {
        /// <summary>
        /// Available report types
        /// </summary>
        private static Dictionary<Type, int> SummaryPages = new Dictionary<Type, int>() {
            { typeof(MelvoVan.Core.Ch10.Ch10Segment), 1 },
            { typeof(MelvoVan.Core.Ch10.Ch10Intersection), 1 },
            { typeof(MelvoVan.Core.Ch11.Ch11Segment), 1 },
            { typeof(MelvoVan.Core.Ch11.Ch11Intersection), 1 },
            { typeof(MelvoVan.Core.Ch12.Ch12Segment), 1 },
            { typeof(MelvoVan.Core.Ch12.Ch12Intersection), 1 },
            { typeof(MelvoVan.Core.CMFs.CMFSite), 2 },
            { typeof(SiteSummary), 1 },
            { typeof(AnalysisSummary), 1 },
        };

        /// <summary>
        /// Page titles
        /// </summary>
        private static Dictionary<Type, string> SummaryPageTitles = new Dictionary<Type, string>() {
            { typeof(MelvoVan.Core.Ch10.Ch10Analysis), "Rural Two-Lane Roads" },
            { typeof(MelvoVan.Core.Ch10.Ch10Segment), "Segment" },
            { typeof(MelvoVan.Core.Ch10.Ch10Intersection), "Intersection" },
            { typeof(MelvoVan.Core.Ch11.Ch11Analysis), "Rural Multilane Highways" },
            { typeof(MelvoVan.Core.Ch11.Ch11Segment), "Segment" },
            { typeof(MelvoVan.Core.Ch11.Ch11Intersection), "Intersection" },
            { typeof(MelvoVan.Core.Ch12.Ch12Analysis), "Urban and Suburban Arterials" },
            { typeof(MelvoVan.Core.Ch12.Ch12Segment), "Segment" },
            { typeof(MelvoVan.Core.Ch12.Ch12Intersection), "Intersection" },
            { typeof(MelvoVan.Core.CMFs.CMFAnalysis), "Crash Modification Factors" },
            { typeof(MelvoVan.Core.CMFs.CMFSite), "Site" },
            { typeof(SiteSummary), "Site Summary" },
            { typeof(AnalysisSummary), "Analysis Summary" },
        };

        public ReportPreview()
        {
            InitializeComponent();
        }

        public ReportPreview(FixedDocument document)
        {
            InitializeComponent();
            docViewer.Document = document;
        }

        public void ResetDocument()
        {
            docViewer.Document = null;
        }

        public void CreateSiteReport(PagesViewModel pvm, Guid siteID)
        {
            var fixedDoc = new FixedDocument();
            // 1056 x 816 is 11 x 8.5 inches at 96 device-independent units per inch, so every page
            // in this report is landscape letter.
            fixedDoc.DocumentPaginator.PageSize = new Size(1056, 816); // 11" x 8.5" at 96 ppi

            // Which report is being rendered?
            int reportPages = SummaryPages[pvm.SelectedSite.GetType()];

            // Prepare the result rows if we're rendering a summary page
            List<MelvoVan.Core.SiteSummaryDetail> rows = null;
            // Only the two summary types page by row count; every other site type keeps the fixed
            // page count from SummaryPages.
            if (pvm.SelectedSite is AnalysisSummary || pvm.SelectedSite is SiteSummary)
            {
                // Grab the source data
                List<MelvoVan.Core.SiteSummaryDetail> allRows = null;
                if (pvm.SelectedSite is AnalysisSummary)
                    allRows = (pvm.SelectedSite as AnalysisSummary).SummaryResults;
                else if (pvm.SelectedSite is SiteSummary)
                    allRows = (pvm.SelectedSite as SiteSummary).SummaryResults;

                // Copy the rows over to our local array
                rows = new List<MelvoVan.Core.SiteSummaryDetail>();
                // A null SummaryResults leaves rows empty, so the report still renders one page
                // with no rows instead of failing.
                if (allRows != null)
                {
                    for (int i = 0; i < allRows.Count; i++)
                    {
                        rows.Add(allRows[i]);
                        // A row flagged SpaceBelow is followed by an empty separator row, so
                        // separators count toward page capacity the same as data rows.
                        if (allRows[i].SpaceBelow == true)
                            rows.Add(new MelvoVan.Core.SiteSummaryDetail(Guid.Empty, null, new MelvoVan.Core.Tuple<double, double, double>(-666, -666, -666)) { IsSeparator = true });
                    }
                }

                // Is the number of rows larger than fits on the first page?
                int firstPageRows = (pvm.SelectedSite is AnalysisSummary && pvm.Analysis.PerformAnalysisEB) ? 21 : 22;
                // After the first page each page holds 27 rows. With EB on an analysis summary, 60
                // rows gives ceil((60 - 21) / 27) + 1 = 3 pages.
                if (rows.Count > firstPageRows)
                    reportPages = (int)Math.Ceiling(((double)(rows.Count - firstPageRows)) / 27) + 1;
            }

            // Pages are built in order, and the footer's "Page i of n" assumes reportPages has
            // already been adjusted for row overflow.
            for (int i = 0; i < reportPages; i++)
            {
                // Build the page and set the size
                var pageContent = new PageContent();
                var page = new FixedPage();
                page.Width = fixedDoc.DocumentPaginator.PageSize.Width;
                page.Height = fixedDoc.DocumentPaginator.PageSize.Height;

                // Create a Dock panel and add all of the items to the page. Set the Margins to the common usability margins
                var parentDock = new System.Windows.Controls.DockPanel { Name = "parentDock", Margin = new System.Windows.Thickness(48, 72, 48, 48), Height = 673 };

                // Setup the header
                var header = new Reports.RptHeader
                {
                    DataContext = SummaryPageTitles[pvm.Analysis.GetType()] + " - " + SummaryPageTitles[pvm.SelectedSite.GetType()] + " - " + pvm.Analysis.ProjectName,
                };
                System.Windows.Controls.DockPanel.SetDock(header, System.Windows.Controls.Dock.Top);
                parentDock.Children.Add(header);

                // Setup the footer
                var footer = new Reports.RptFooter
                {
                    DataContext = "Page " + (i + 1).ToString() + " of " + reportPages.ToString(),
                };
                System.Windows.Controls.DockPanel.SetDock(footer, System.Windows.Controls.Dock.Bottom);
                parentDock.Children.Add(footer);

                // Render the content
                var parentSP = new StackPanel { Name = "parentSP", DataContext = pvm };
                // The content panel is added last and carries no Dock value, so the DockPanel
                // stretches it into the space left between the header and the footer.
                parentDock.Children.Add(parentSP);

                // If this is the first page of the report, render general information for the analysis
                if (i == 0)
                {
                    var general = new Reports.RptGeneralInformation();
                    general.DataContext = pvm.Analysis;
                    // 96 is the 48 left margin plus the 48 right margin of parentDock.
                    general.Width = fixedDoc.DocumentPaginator.PageSize.Width - 96; // Setup width to acount for report margins
                    parentSP.Children.Add(general);
                }

                // Build the type name for the report, set the type and setup the items source if it's a summary page
                int report = (pvm.SelectedSite is AnalysisSummary || pvm.SelectedSite is SiteSummary) ? 1 : i + 1;
                // The report control is resolved by name, for example "Rpt" + type name + page
                // number in the MelvoVan assembly. Type.GetType returns null if no such control
                // exists, and then CreateInstance throws. A summary always reuses its page-1
                // control.
                var siteReport = (FrameworkElement)Activator.CreateInstance(Type.GetType("MelvoVanWPF.Reports.Rpt" + (pvm.SelectedSite.GetType().Name) + report.ToString() + ", MelvoVan"));
                siteReport.DataContext = pvm.SelectedSite;

                // Setup the items source if the selected report is a summary page
                if (pvm.SelectedSite is AnalysisSummary || pvm.SelectedSite is SiteSummary)
                {
                    // Load the items
                    var items = siteReport.FindName("rptSummaryResults") as ItemsControl;
                    if (items != null)
                    {
                        // Determine how many rows to skip (zero on first page) and how many to take
                        int take = (i == 0) ? 22 : 27;
                        // On the first page of an EB analysis summary, one fewer row fits than the
                        // usual 22, which matches firstPageRows above.
                        if (i == 0 && pvm.SelectedSite is AnalysisSummary && pvm.Analysis.PerformAnalysisEB)
                            take = 21;

                        int skip = ((pvm.SelectedSite is AnalysisSummary && pvm.Analysis.PerformAnalysisEB) ? 21 : 22);

                        // Page 0 skips 0 rows and page 1 skips the first-page count. Later pages
                        // skip that count plus 27 for each page in between, for example page 2
                        // skips 22 + 27 = 49. Skip and Take past the end yield an empty sequence.
                        items.ItemsSource = rows.Skip((i <= 1) ? i * skip : ((i - 1) * take) + skip).Take(take);
                    }
                }

                siteReport.Width = fixedDoc.DocumentPaginator.PageSize.Width - 96; // Setup width to acount for report margins
                parentSP.Children.Add(siteReport);
                page.Children.Add(parentDock);
                ((System.Windows.Markup.IAddChild)pageContent).AddChild(page);
                fixedDoc.Pages.Add(pageContent);
            }

            // Show the document
            docViewer.Document = fixedDoc;
        }

        /// <summary>
        /// This builds one continuous document containing every site tab. Page numbering restarts
        /// for each tab, so the footer counts pages within that tab's report only.
        /// </summary>
        public void CreateAnalysisReport(PagesViewModel pvm)
        {
            var fixedDoc = new FixedDocument();
            fixedDoc.DocumentPaginator.PageSize = new Size(1056, 816); // 11" x 8.5" at 96 ppi

            // For each site/analysis...
            for (int j = 0; j < pvm.SiteTabs.Count; j++)
            {
                MelvoVan.Core.SiteBase siteTab = pvm.SiteTabs[j];

                // Which report is being rendered?
                int reportPages = SummaryPages[siteTab.GetType()];

                // Prepare the result rows if we're rendering a summary page
                List<MelvoVan.Core.SiteSummaryDetail> rows = null;
                if (siteTab is AnalysisSummary || siteTab is SiteSummary)
                {
                    // Grab the source data
                    List<MelvoVan.Core.SiteSummaryDetail> allRows = null;
                    if (siteTab is AnalysisSummary)
                        allRows = (siteTab as AnalysisSummary).SummaryResults;
                    else if (siteTab is SiteSummary)
                        allRows = (siteTab as SiteSummary).SummaryResults;

                    // Copy the rows over to our local array
                    rows = new List<MelvoVan.Core.SiteSummaryDetail>();
                    if (allRows != null)
                    {
                        for (int i = 0; i < allRows.Count; i++)
                        {
                            rows.Add(allRows[i]);
                            // The separator row keeps the data row's SpaceBelow gap on the page
                            // and takes up one row slot.
                            if (allRows[i].SpaceBelow == true)
                                rows.Add(new MelvoVan.Core.SiteSummaryDetail(Guid.Empty, null, new MelvoVan.Core.Tuple<double, double, double>(-666, -666, -666)) { IsSeparator = true });
                        }
                    }

                    // Is the number of rows larger than fits on the first page?
                    int firstPageRows = (siteTab is AnalysisSummary && pvm.Analysis.PerformAnalysisEB) ? 21 : 22;
                    // The capacity here must stay in step with the take and skip values below, or
                    // rows will be dropped or repeated across pages.
                    if (rows.Count > firstPageRows)
                        reportPages = (int)Math.Ceiling(((double)(rows.Count - firstPageRows)) / 27) + 1;
                }

                // For each page in this report...
                for (int i = 0; i < reportPages; i++)
                {
                    // Build the page and set the size
                    var pageContent = new PageContent();
                    var page = new FixedPage();
                    page.Width = fixedDoc.DocumentPaginator.PageSize.Width;
                    page.Height = fixedDoc.DocumentPaginator.PageSize.Height;

                    // Create a Dock panel and add all of the items to the page. Set the Margins to the common usability margins
                    var parentDock = new System.Windows.Controls.DockPanel { Name = "parentDock", Margin = new System.Windows.Thickness(48, 72, 48, 48), Height = 673 };

                    // Setup the header
                    var header = new Reports.RptHeader
                    { 
                        DataContext = SummaryPageTitles[pvm.Analysis.GetType()] + " - " + SummaryPageTitles[siteTab.GetType()] + " - " + pvm.Analysis.ProjectName,
                    };
                    System.Windows.Controls.DockPanel.SetDock(header, System.Windows.Controls.Dock.Top);
                    parentDock.Children.Add(header);

                    // Setup the footer
                    var footer = new Reports.RptFooter
                    {
                        DataContext = "Page " + (i + 1).ToString() + " of " + reportPages.ToString(),
                    };
                    System.Windows.Controls.DockPanel.SetDock(footer, System.Windows.Controls.Dock.Bottom);
                    parentDock.Children.Add(footer);

                    // Render the content
                    var parentSP = new StackPanel { Name = "parentSP", DataContext = pvm };
                    parentDock.Children.Add(parentSP);

                    // If this is the first page of the report, render general information for the analysis
                    if (i == 0)
                    {
                        var general = new Reports.RptGeneralInformation();
                        general.DataContext = pvm.Analysis;
                        general.Width = fixedDoc.DocumentPaginator.PageSize.Width - 96; // Setup width to acount for report margins
                        parentSP.Children.Add(general);
                    }

                    // Build the type name for the report, set the type and setup the items source if it's a summary page
                    int report = (siteTab is AnalysisSummary || siteTab is SiteSummary) ? 1 : i + 1;
                    // The site report control is chosen by the tab's runtime type name plus its
                    // page number, so each site type with N pages needs controls numbered 1
                    // through N.
                    var siteReport = (FrameworkElement)Activator.CreateInstance(Type.GetType("MelvoVanWPF.Reports.Rpt" + (siteTab.GetType().Name) + report.ToString() + ", MelvoVan"));
                    siteReport.DataContext = siteTab;

                    // Setup the items source if the selected report is a summary page
                    if (siteTab is AnalysisSummary || siteTab is SiteSummary)
                    {
                        // Load the items
                        var items = siteReport.FindName("rptSummaryResults") as ItemsControl;
                        if (items != null)
                        {
                            // Determine how many rows to skip (zero on first page) and how many to take
                            int take = (i == 0) ? 22 : 27;
                            if (i == 0 && siteTab is AnalysisSummary && pvm.Analysis.PerformAnalysisEB)
                                take = 21;

                            int skip = ((siteTab is AnalysisSummary && pvm.Analysis.PerformAnalysisEB) ? 21 : 22);

                            // Slices this tab's rows for page i using the same offsets as
                            // CreateSiteReport.
                            items.ItemsSource = rows.Skip((i <= 1) ? i * skip : ((i - 1) * take) + skip).Take(take);
                        }
                    }

                    siteReport.Width = fixedDoc.DocumentPaginator.PageSize.Width - 96; // Setup width to acount for report margins
                    parentSP.Children.Add(siteReport);
                    page.Children.Add(parentDock);
                    ((System.Windows.Markup.IAddChild)pageContent).AddChild(page);
                    // The page is added only after its whole element tree is built.
                    fixedDoc.Pages.Add(pageContent);
                }
            }

            // Show the document
            docViewer.Document = fixedDoc;
        }
    }
}
