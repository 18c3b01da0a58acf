/*
 * Defines a combo box with a BtnName string dependency property that defaults to null, and a
 * Button_Click handler that raises EnumEvent.DataManageEvent through the base RaiseEvent with a
 * ZwWpfEventArgs holding null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;



using ZwRibbonBase;
using ZcRibbonObjectModel;
using ZcRibbonObjectModel.DataBind;
using ZcRibbonObjectModel.ValueConvert;


namespace ZwRibbonControls
{
    public partial class ZwComboBox4TableCellColor : ComboBoxBase
    {
        private static DependencyProperty BtnNameProperty =
          DependencyProperty.Register("BtnName",
          typeof(string),
          typeof(ZwComboBox4TableCellColor),
          new FrameworkPropertyMetadata(null));


        public string BtnName
        {
            get { return (string)GetValue(BtnNameProperty); }
            set
            {
                this.SetValue(BtnNameProperty, value);

            }
        }



        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // With a null payload, receivers get only the event kind.
            this.RaiseEvent(EnumEvent.DataManageEvent, new ZwWpfEventArgs(null));
        }

        public ZwComboBox4TableCellColor()
        {
            InitializeComponent();
        }
     
        /// <summary>
        /// Passes every message to ComboBoxBase unchanged; no message is handled here.
        /// </summary>
        public override void OnMessage(MsgType nId, object wParam, object lParam)
        {
            base.OnMessage(nId, wParam, lParam);
         
        }

      


    }
}
