using System.Collections.Specialized;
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
    public partial class ZwComboBox4PointCloudExCropState : ComboBoxBase
    {
        /// <summary>
        /// Registered names differ from the field names; bindings must use the registered name,
        /// e.g. "PointCloudCropStateBtnName1".
        /// </summary>
        private static DependencyProperty BtnNameProperty =
          DependencyProperty.Register("PointCloudCropStateBtnName1",
          typeof(string),
          typeof(ZwComboBox4PointCloudExCropState),
          new FrameworkPropertyMetadata(null));
        private static DependencyProperty BtnNameProperty2 =
         DependencyProperty.Register("PointCloudCropStateBtnName2",
         typeof(string),
         typeof(ZwComboBox4PointCloudExCropState),
         new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Both buttons start enabled.
        /// </summary>
        private static DependencyProperty Btn1IsEnabledProperty =
        DependencyProperty.Register("Btn1IsEnabled",
        typeof(bool),
        typeof(ZwComboBox4PointCloudExCropState),
        new FrameworkPropertyMetadata((bool)true));

        private static DependencyProperty Btn2IsEnabledProperty =
        DependencyProperty.Register("Btn2IsEnabled",
        typeof(bool),
        typeof(ZwComboBox4PointCloudExCropState),
        new FrameworkPropertyMetadata((bool)true));


        public string PointCloudCropStateBtnName1
        {
            get { return (string)GetValue(BtnNameProperty); }
            set
            {
                this.SetValue(BtnNameProperty, value);

            }
        }
        public string PointCloudCropStateBtnName2
        {
            get { return (string)GetValue(BtnNameProperty2); }
            set
            {
                this.SetValue(BtnNameProperty2, value);

            }
        }
        public bool Btn1IsEnabled
        {
            get { return (bool)GetValue(Btn1IsEnabledProperty); }
            set
            {
                this.SetValue(Btn1IsEnabledProperty, value);

            }
        }
        public bool Btn2IsEnabled
        {
            get { return (bool)GetValue(Btn2IsEnabledProperty); }
            set
            {
                this.SetValue(Btn2IsEnabledProperty, value);

            }
        }


        public ZwComboBox4PointCloudExCropState()
        {
            InitializeComponent();
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

        }

        /// <summary>
        /// The first button raises DataUpdateEvent and the second raises DataManageEvent, each with
        /// an empty FontMetaInfo as payload.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ZwWpfEventArgs zwe = new ZwWpfEventArgs(new FontMetaInfo());

            this.RaiseEvent(EnumEvent.DataUpdateEvent, zwe);
        }


        private void Button_Click2(object sender, RoutedEventArgs e)
        {
            ZwWpfEventArgs zwe = new ZwWpfEventArgs(new FontMetaInfo());

            this.RaiseEvent(EnumEvent.DataManageEvent, zwe);
        }


    }


}
