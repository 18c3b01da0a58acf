/*
 * Defines a combo box that carries two button labels and two enabled flags as dependency
 * properties, with two click handlers that each raise an event through the base RaiseEvent.
 * Button_Click raises EnumEvent.DataUpdateEvent and Button_Click2 raises
 * EnumEvent.DataManageEvent, both with a new FontMetaInfo as payload. OnItemsChanged only forwards
 * to the base.
 */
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
        /// The label properties default to null; because the fields are private, markup and
        /// bindings reach them by their registered names.
        /// </summary>
        private static DependencyProperty PointCloudCropStateBtnName1Property =
          DependencyProperty.Register("PointCloudCropStateBtnName1",
          typeof(string),
          typeof(ZwComboBox4PointCloudExCropState),
          new FrameworkPropertyMetadata(null));
        private static DependencyProperty PointCloudCropStateBtnName2Property =
         DependencyProperty.Register("PointCloudCropStateBtnName2",
         typeof(string),
         typeof(ZwComboBox4PointCloudExCropState),
         new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Both enabled flags default to true.
        /// </summary>
        private static DependencyProperty Btn1IsEnabledProperty =
        DependencyProperty.Register("Btn1IsEnabled",
        typeof(bool),
        typeof(ZwComboBox4PointCloudExCropState),
        new FrameworkPropertyMetadata(true));

        private static DependencyProperty Btn2IsEnabledProperty =
        DependencyProperty.Register("Btn2IsEnabled",
        typeof(bool),
        typeof(ZwComboBox4PointCloudExCropState),
        new FrameworkPropertyMetadata(true));


        /// <summary>
        /// Bindings and markup call SetValue directly rather than this setter, so logic added here
        /// would not run for them.
        /// </summary>
        public string PointCloudCropStateBtnName1
        {
            get { return (string)GetValue(PointCloudCropStateBtnName1Property); }
            set
            {
                this.SetValue(PointCloudCropStateBtnName1Property, value);

            }
        }
        public string PointCloudCropStateBtnName2
        {
            get { return (string)GetValue(PointCloudCropStateBtnName2Property); }
            set
            {
                this.SetValue(PointCloudCropStateBtnName2Property, value);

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
        /// The payload is a newly constructed FontMetaInfo, the same for both buttons; only the
        /// event kind tells receivers which button was pressed.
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
