// Stand-in for the host's ribbon library, built on WPF's own ribbon. Only the members that
// WPF's classes lack are added.
using System.Windows;
using System.Windows.Media;

namespace EvnoTec.Controls.ZwRibbon
{
    public class Ribbon : System.Windows.Controls.Ribbon.Ribbon
    {
        private readonly RibbonMenuButton m_applicationMenu = new RibbonMenuButton();

        /// <summary>
        /// The layout the host frame shows: "classic", "ribbon" or "both".
        /// </summary>
        public string ZwIsClassic { get; set; }

        public new RibbonMenuButton ApplicationMenu
        {
            get { return m_applicationMenu; }
        }
    }

    public class RibbonTab : System.Windows.Controls.Ribbon.RibbonTab
    {
    }

    public class RibbonControl : System.Windows.Controls.Ribbon.RibbonControl
    {
    }

    public class RibbonMenuButton : System.Windows.Controls.Ribbon.RibbonMenuButton
    {
        public RoutedEventHandler ToolTipOpenedEvent { get; set; }
        public RoutedEventHandler ToolTipClosedEvent { get; set; }
        public RoutedEventHandler ToolTipLoadFooterInfoEvent { get; set; }
    }

    public class RibbonSplitButton : RibbonMenuButton
    {
    }

    public class RibbonMenuItem : System.Windows.Controls.Ribbon.RibbonMenuItem
    {
        public ImageSource SmallImageSource { get; set; }
        public RoutedEventHandler ToolTipOpenedEvent { get; set; }
        public RoutedEventHandler ToolTipClosedEvent { get; set; }
        public RoutedEventHandler ToolTipLoadFooterInfoEvent { get; set; }
    }
}
