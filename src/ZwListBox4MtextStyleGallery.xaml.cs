/*
 * Implements a style gallery list box that swaps between two control templates from its resources,
 * a normal one and a pop-up one. Button_PreviewMouseLeftButtonUp switches to the pop-up template,
 * and Popup_Loaded sets up the Popup, captures the mouse and focuses the list. In pop-up mode
 * OnSelectionChanged only records the pick in nIndex and bSetCurIndex, and m_pop_Closed later
 * applies it and raises ItemClickEvent. Close() restores the normal template on Escape, on focus
 * leaving the list and on a click outside the pop-up, and OnMessage does the same on a wrap-panel
 * change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;



using ZwRibbonBase;
using ZcRibbonObjectModel;
using ZcRibbonObjectModel.DataBind;
using ZcRibbonObjectModel.ValueConvert;


namespace ZwRibbonControls
{
    public partial class ZwListBox4MtextStyleGallery : ListBoxBase
    {
        /// <summary>
        /// Vertical scroll step shared by every instance, used by the page buttons and by the mouse
        /// wheel.
        /// </summary>
        private static double m_Offset = 81;
        public bool bCanCurSelSendMsg = false;
        private ControlTemplate m_TNormal;
        private ControlTemplate m_TPop;
        /// <summary>
        /// Set in Popup_Loaded and null before the pop-up template first loads; OnMessage checks it
        /// for null.
        /// </summary>
        private Popup m_pop;


        /// <summary>
        /// nIndex and bSetCurIndex hold a selection made in pop-up mode until m_pop_Closed applies
        /// it.
        /// </summary>
        int nIndex;
        bool bSetCurIndex;
        public delegate void CheckMousePoint();

        public delegate void ItemClickHandle(object sender, ZwWpfEventArgs e);

        /// <summary>
        /// Raised with a ZwWpfEventArgs carrying null, after a click in normal mode or a deferred
        /// pop-up pick, and only while an item is selected.
        /// </summary>
        public event ItemClickHandle ItemClickEvent;
        public ZwListBox4MtextStyleGallery()
        {
            InitializeComponent();

            bCanSendMsg = true;

            m_TNormal = this.Resources["ListBoxTemplate1"] as ControlTemplate;

            m_TPop = this.Resources["ListBoxTemplate2"] as ControlTemplate;


            KeyUp += new KeyEventHandler(StyleGallery_KeyUp);

            ZwWpfHelp.m_MsgCenter.SubscribeMsg(this, MsgType.ZwWPF_ACTIVE_WRAPPANEL_CHANGED);
        }

        void StyleGallery_KeyUp(object sender, KeyEventArgs e)
        {
            KeyHandler(e);
        }



        private void Close()
        {
            if (this.Template == m_TPop)
            {
                this.Template = m_TNormal;
            }
        }


        /// <summary>
        /// Applies the pending index at most once, since bSetCurIndex is cleared, and then scrolls
        /// the selection into view.
        /// </summary>
        private void m_pop_Closed(object sender, EventArgs e)
        {
            if (bSetCurIndex)
            {
                this.SelectedIndex = nIndex;
                bSetCurIndex = false;
                if (ItemClickEvent != null && this.SelectedIndex > -1)
                {
                    ItemClickEvent(this, new ZwWpfEventArgs(null));
                }
            }

            if (this.SelectedIndex >= 0)
            {
                ScrollIntoView(this.SelectedItem);
            }
        }

        /// <summary>
        /// In normal mode a positive Delta scrolls up one step and any other value scrolls down;
        /// marking the event handled keeps the ScrollViewer from scrolling as well. In pop-up mode
        /// the wheel scrolls as usual.
        /// </summary>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            if (this.Template != m_TPop)
            {
                if (e.Delta > 0)
                {
                    PageUpHandler();
                }
                else
                {
                    PageDownHandler();
                }
                e.Handled = true;
            }
            base.OnPreviewMouseWheel(e);
        }
        void PageUpHandler()
        {
            // Looks the scroller up in whichever template is current and does nothing without it;
            // the ScrollViewer clamps offsets past either end.
            var scroller = this.GetTemplateChild("DropDownScrollViewer") as ScrollViewer;
            if (scroller == null)
            {
                return;
            }
            double nCurV = scroller.VerticalOffset;
            scroller.ScrollToVerticalOffset(nCurV - m_Offset);
        }
        private void PageUpButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PageUpHandler();
        }

        /// <summary>
        /// Focus on the list itself or on one of its item containers keeps the pop-up template,
        /// while focus anywhere else, or on nothing, closes it. This runs on gaining focus as well
        /// as on losing it.
        /// </summary>
        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);

            DependencyObject focusedElement = Keyboard.FocusedElement as DependencyObject;
            if (focusedElement == this)
            { return; }

            if (focusedElement == null || ItemsControl.ItemsControlFromItemContainer(focusedElement) != this)
            {
                Close();
            }
        }
        void PageDownHandler()
        {
            var scroller = this.GetTemplateChild("DropDownScrollViewer") as ScrollViewer;
            if (scroller == null)
            {
                return;
            }
            double nCurV = scroller.VerticalOffset;
            scroller.ScrollToVerticalOffset(nCurV + m_Offset);
        }
        private void PageDownButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PageDownHandler();
        }

        private void Button_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Template = m_TPop;
        }

        void setFocus()
        {
            this.Focus();
            Keyboard.Focus(this);
        }
        void Popup_Loaded(object sender, RoutedEventArgs e)
        {
            m_pop = sender as Popup;

            m_pop.Focusable = true;
            m_pop.IsEnabled = true;
            m_pop.PlacementTarget = this;
            // Popup's default Bottom placement puts it under the list; shifting it up by the
            // list's height lines its top up with the list's top, so a list 60 high gives -60.
            m_pop.VerticalOffset = ActualHeight * -1;
            m_pop.Width = ActualWidth;
            m_pop.Closed += new EventHandler(m_pop_Closed);
            m_pop.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(m_pop_PreviewMouseLeftButtonUp);
            m_pop.PreviewKeyDown += new KeyEventHandler(m_pop_PreviewKeyDown);
            m_pop.MouseDown += new MouseButtonEventHandler(OnMouseButtonDown);
            // Holding the capture routes a press outside the pop-up to the pop-up itself.
            Mouse.Capture(m_pop, CaptureMode.SubTree);
           
            // Queued at Input priority, which runs after pending Render and Loaded work, so focus
            // and scrolling happen once the pop-up content exists.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                setFocus();
                ScrollIntoView(SelectedItem);
            }));
        }

        void m_pop_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            KeyHandler(e);
        }

        private void KeyHandler(KeyEventArgs e)
        {
            bool bHandle = false;
            Key keyvalue = e.Key;
            if (Key.System == keyvalue)
            {
                keyvalue = e.SystemKey;
            }

            if (Key.Escape == keyvalue)
            {
                Close();
            }
            if (bHandle)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Once a pick is pending, releasing the button in the pop-up returns to the normal
        /// template and swallows the release.
        /// </summary>
        void m_pop_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (bSetCurIndex)
            {
                this.Template = m_TNormal;
                e.Handled = true;
            }
        }
        public override void OnMessage(MsgType nId, object wParam, object lParam)
        {
            base.OnMessage(nId, wParam, lParam);
            // When the active wrap panel changes while the pop-up is open, the normal template is
            // restored directly rather than through Close.
            if (nId == MsgType.ZwWPF_ACTIVE_WRAPPANEL_CHANGED)
            {
                if (m_pop != null)
                {
                    if (m_pop.IsOpen)
                    {
                        this.Template = m_TNormal;
                    }
                }
            }
        }



        /// <summary>
        /// In pop-up mode the base call is skipped, so SelectionChanged listeners aren't notified
        /// here; the pick is recorded and focus moves to the parent element.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (this.Template == m_TPop)
            {


                if (e.AddedItems.Count == 1)
                {
                    FontMetaInfo item = e.AddedItems[0] as FontMetaInfo;
                    if (item != null)
                    {
                        ZwListBox4MtextStyleGallery lb = e.OriginalSource as ZwListBox4MtextStyleGallery;
                        if (lb != null)
                        {
                            bSetCurIndex = true;
                            nIndex = lb.Items.IndexOf(item);
                        }
                    }



                }

                (this.Parent as FrameworkElement).Focus();






                e.Handled = true;
                return;
            }

            base.OnSelectionChanged(e);
            ScrollIntoView(this.SelectedItem);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (this.Template == m_TPop)
            {
                return;
            }

            if (ItemClickEvent != null && this.SelectedIndex > -1)
            {
                ItemClickEvent(this, new ZwWpfEventArgs(null));
            }
        }
        /// <summary>
        /// Every press on the pop-up is marked handled; with SubTree capture, a press outside it
        /// reports the Popup itself as its source, and only that case closes the pop-up template.
        /// </summary>
        private static void OnMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            Popup thisctl = sender as Popup;

            e.Handled = true;
            if (Mouse.Captured == thisctl && e.OriginalSource == thisctl)
            {
                ZwListBox4MtextStyleGallery zwCtl = thisctl.TemplatedParent as ZwListBox4MtextStyleGallery;
                if (zwCtl != null)
                {
                    zwCtl.Close();
                }
            }
        }


    }

}
