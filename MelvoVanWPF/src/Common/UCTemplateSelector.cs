/*
 * Chooses which DataTemplate displays an item, based on the item's runtime type. The template
 * properties are set by whoever creates the selector, and SelectTemplate hands one of them back.
 * If a property was never set, null is returned for that type.
 */
using System.Windows;
using System.Windows.Controls;

namespace MelvoVanWPF.Common
{
    public class UCTemplateSelector : DataTemplateSelector
    {
        public DataTemplate Ch10SegmentTemplate { get; set; }

        public DataTemplate Ch10IntersectionTemplate { get; set; }

        public DataTemplate Ch11SegmentTemplate { get; set; }

        public DataTemplate Ch11IntersectionTemplate { get; set; }

        public DataTemplate Ch12SegmentTemplate { get; set; }

        public DataTemplate Ch12IntersectionTemplate { get; set; }

        public DataTemplate SummaryTemplate { get; set; }

        public DataTemplate CMFTemplate { get; set; }

        public DataTemplate CMFSummaryTemplate { get; set; }

        /// <summary>
        /// The checks run top to bottom and the first match wins. A null item matches no `is` test,
        /// so it gets SummaryTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is MelvoVan.Core.Ch10.Ch10Segment)
                return Ch10SegmentTemplate;
            else if (item is MelvoVan.Core.Ch10.Ch10Intersection)
                return Ch10IntersectionTemplate;
            else if (item is MelvoVan.Core.Ch11.Ch11Segment)
                return Ch11SegmentTemplate;
            else if (item is MelvoVan.Core.Ch11.Ch11Intersection)
                return Ch11IntersectionTemplate;
            else if (item is MelvoVan.Core.Ch12.Ch12Segment)
                return Ch12SegmentTemplate;
            else if (item is MelvoVan.Core.Ch12.Ch12Intersection)
                return Ch12IntersectionTemplate;
            else if (item is MelvoVan.Core.CMFs.CMFSite)
                return CMFTemplate;
            else if (item is SiteSummary && (item as SiteSummary).Analysis is MelvoVan.Core.CMFs.CMFAnalysis || item is AnalysisSummary && (item as AnalysisSummary).Analysis is MelvoVan.Core.CMFs.CMFAnalysis)
                return CMFSummaryTemplate;
            else
                return SummaryTemplate;
        }
    }
}
