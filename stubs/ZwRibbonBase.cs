// Stand-in for the host's ribbon base library: the calls the host makes on the ribbon UI,
// its message center, the bases of the ribbon controls and its resource library.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZwRibbonBase
{
    public interface IRibbonUI
    {
        void notifyShowRibbon(bool bShowRibbon);
        void notifyWillShowRibbon(bool bRibbonMenuBarVisible, bool bWillShowRibbon);
        void notifyShowRibbonElements(bool bRibbonMenuBarVisible, bool bShowRibbonElements);
        void notifyChangeRibbonTabPosition(int nIncreasedHeight);
        void notifyRibbonUIRecreated();
        int numbOfRibbonTabs(bool bCheckRibbonTabVisible);
        void setRibbonDialogBarSize(int iZwRibbonTabHideValue);
        void setApplicationMainIconSize(int nSize);
        void minimizeApplicationMenu(bool bMinimize);
        void minimizeRibbonDialogBar();
        void restoreRibbonDialogBar();
        void UpdateBEditTabElement();
        void UpdatePointCloudTabElement();
        void UpdateHatchTabElement();
        void UpdateSectionTabElement();
        void UpdateMtextTabElement();
    }

    public enum MsgType
    {
        MSGSETMINIMIZE,
        ZwWPF_ACTIVE_WRAPPANEL_CHANGED
    }

    public interface IZwWpfMsg
    {
        void OnMessage(MsgType nId, object wParam, object lParam);
    }

    public class ZwWpfMsgCenter
    {
        private readonly Dictionary<MsgType, List<IZwWpfMsg>> m_subscribers = new Dictionary<MsgType, List<IZwWpfMsg>>();

        public void SubscribeMsg(IZwWpfMsg receiver, MsgType nId)
        {
            List<IZwWpfMsg> receivers;
            if (!m_subscribers.TryGetValue(nId, out receivers))
            {
                receivers = new List<IZwWpfMsg>();
                m_subscribers[nId] = receivers;
            }
            receivers.Add(receiver);
        }

        /// <summary>
        /// Every subscriber to the message type gets it.
        /// </summary>
        public void SendMessage(object sender, object target, MsgType nId, object wParam, object lParam)
        {
            List<IZwWpfMsg> receivers;
            if (!m_subscribers.TryGetValue(nId, out receivers))
                return;
            foreach (IZwWpfMsg receiver in receivers.ToArray())
            {
                receiver.OnMessage(nId, wParam, lParam);
            }
        }
    }

    public static class ZwWpfHelp
    {
        public static ZwWpfMsgCenter m_MsgCenter = new ZwWpfMsgCenter();
    }

    public enum EnumEvent
    {
        DataUpdateEvent,
        DataManageEvent
    }

    public class ZwWpfEventArgs : EventArgs
    {
        public ZwWpfEventArgs(object data)
        {
            Data = data;
        }

        public object Data { get; private set; }
    }

    public delegate void ZwWpfEventHandle(object sender, EnumEvent nEvent, ZwWpfEventArgs e);

    public class FontMetaInfo
    {
    }

    /// <summary>
    /// Hands its events to the host, which subscribes to ZwWpfEvent. A selection change is one
    /// of them while CanSendMsg is on.
    /// </summary>
    public class ComboBoxBase : ComboBox, IZwWpfMsg
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(ComboBoxBase), new FrameworkPropertyMetadata(0.0));

        public ComboBoxBase()
        {
            CanSendMsg = true;
        }

        public event ZwWpfEventHandle ZwWpfEvent;

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public bool CanSendMsg { get; set; }

        public virtual void OnMessage(MsgType nId, object wParam, object lParam)
        {
        }

        public void RaiseEvent(EnumEvent nEvent, ZwWpfEventArgs e)
        {
            if (ZwWpfEvent != null)
                ZwWpfEvent(this, nEvent, e);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (CanSendMsg)
                RaiseEvent(EnumEvent.DataUpdateEvent, new ZwWpfEventArgs(SelectedItem));
        }
    }

    /// <summary>
    /// The list counterpart of ComboBoxBase, gated by bCanSendMsg.
    /// </summary>
    public class ListBoxBase : ListBox, IZwWpfMsg
    {
        public bool bCanSendMsg;

        public event ZwWpfEventHandle ZwWpfEvent;

        public virtual void OnMessage(MsgType nId, object wParam, object lParam)
        {
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (bCanSendMsg && ZwWpfEvent != null)
                ZwWpfEvent(this, EnumEvent.DataUpdateEvent, new ZwWpfEventArgs(SelectedItem));
        }
    }

    public enum EnumResourceType
    {
        EnumResourcePicture
    }

    /// <summary>
    /// The host's resource library is not here: a string id is given back as it is, and an
    /// image is a blank placeholder of the asked size.
    /// </summary>
    public static class RibbonControlResUtil
    {
        public static string GetString(string id)
        {
            return id;
        }

        public static ImageSource GetImageSource(string name, EnumResourceType type, int size)
        {
            BitmapSource image = BitmapSource.Create(size, size, 96, 96, PixelFormats.Bgra32, null, new byte[size * size * 4], size * 4);
            image.Freeze();
            return image;
        }
    }
}
