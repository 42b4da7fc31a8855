using System.Windows;
using System.Windows.Controls;
using MelvoVan.Core.Ch10;
using MelvoVan.Core.Ch11;
using MelvoVan.Core.Ch12;
using MelvoVan.Core.CMFs;

namespace MelvoVanWPF.Common
{
    //Provides the proper DataTemplate to the application by its viewModel/Analysis type

    public class AnalysisTemplateSelector : DataTemplateSelector
    {
        public DataTemplate StartPageTemplate { get; set; }
        public DataTemplate AnalysisPageTemplate { get; set; }
        public DataTemplate Ch10Template { get; set; }
        public DataTemplate Ch11Template { get; set; }
        public DataTemplate Ch12Template { get; set; }
        public DataTemplate CMFTemplate { get; set; }
                      
        /// <summary>
        /// Any PagesViewModel whose Analysis is one of the four chapter types gets the analysis
        /// page; every other PagesViewModel, including one with a null Analysis, gets the start
        /// page.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            //no "enumeration" type implementation within the frameWork ... Hence this method.
            //Justification for this approach is to ease the addition of additional chapters in the future
            //It works but may not stand the test of time as the chapters continue to evolve.
            if (item is PagesViewModel)
            {
                var pagesViewModel = item as PagesViewModel;
                // Ch10Template, Ch11Template, Ch12Template and CMFTemplate are never returned
                // here; all chapters share AnalysisPageTemplate.
                return (pagesViewModel.Analysis is Ch10Analysis
                || pagesViewModel.Analysis is Ch11Analysis
                || pagesViewModel.Analysis is Ch12Analysis
                || pagesViewModel.Analysis is CMFAnalysis) ? this.AnalysisPageTemplate : this.StartPageTemplate;
            }
            // Returning null lets WPF fall back to its default template lookup for other item
            // types.
            return null;
        }

    }

    
}
