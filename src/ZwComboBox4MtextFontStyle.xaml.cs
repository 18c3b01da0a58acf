/*
 * Defines a ComboBoxBase-derived combo box whose constructor does nothing beyond
 * InitializeComponent, so its shown behaviour is that of the base class and its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;



using ZwRibbonBase;
using ZcRibbonObjectModel;
using ZcRibbonObjectModel.DataBind;
using ZcRibbonObjectModel.ValueConvert;
using CuiRibbon;

namespace ZwRibbonControls
{
    public partial class ZwComboBox4MtextFontStyle : ComboBoxBase
    {
        public ZwComboBox4MtextFontStyle()
        {
            InitializeComponent();
        }
    }
}
