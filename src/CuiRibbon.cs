/*
 * Keeps a WPF ribbon's layout in step with the host's display settings and refreshes the controls
 * of its contextual tabs. The notify* methods, setRibbonDialogBarSize and restoreRibbonDialogBar
 * read the MENUBAR, RIBBONSTATE and ZWRIBBONTABHIDE system variables. They set Ribbon.ZwIsClassic
 * to "classic", "ribbon" or "both", pass a matching code to the interop wrapper's
 * SetRibbonMinimize, and resize the application menu and the shared grids and borders held in
 * ZwUCHelp. Tab-hide changes travel as MSGSETMINIMIZE messages through ZwWpfHelp.m_MsgCenter into
 * OnMessage. The Update*TabElement methods act only while a matching contextual tab is selected,
 * and then refresh its buttons from block editor, point cloud, hatch or mtext state.
 */
using CppInteropWrapper;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Interop;
using ZwDatabaseMgd;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Interop.Common;
using EvnoTec.ZaldeLix.ApplicationServices;
using Application = EvnoTec.ZaldeLix.ApplicationServices.Application;

using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Geometry;
using ZwRibbonBase;
using ZwRibbonControls;
using EvnoTec.Controls.ZwRibbon;
using Ribbon = EvnoTec.Controls.ZwRibbon.Ribbon;
using RibbonControl = EvnoTec.Controls.ZwRibbon.RibbonControl;
using ZwHelperClassesCS;
using ZwRibbonSupport;

namespace ZwRibbonControls
{
    public partial class CuiRibbon : UserControl,IRibbonUI,IZwWpfMsg
    {
        /// <summary>
        /// Receives every SetRibbonMinimize call in this class; one instance is created per control
        /// in the constructor.
        /// </summary>
        private InteropWrapper wrapperObj;
        /// <summary>
        /// Height in pixels of the first row of ZwUCHelp.m_pGridRibbonTemplate. It is stored by
        /// notifyChangeRibbonTabPosition and applied again by notifyShowRibbonElements when the
        /// elements are shown.
        /// </summary>
        private int m_nIncreasedHeight;
        /// <summary>
        /// Chooses between the custom and the standard application menu images when
        /// setApplicationMainIconSize swaps the icon.
        /// </summary>
        private bool m_bAppIconCustomized;
        /// <summary>
        /// Application menu images are loaded once, at the only two sizes, 32 and 48, that
        /// setApplicationMainIconSize accepts.
        /// </summary>
        private ImageSource m_applicationMenu32;
        private ImageSource m_applicationMenu48;
        private ImageSource m_applicationMenuCustom32;
        private ImageSource m_applicationMenuCustom48;
        private ImageSource m_imageDot;

        public CuiRibbon()
        {
            InitializeComponent();
            // The wrapper is created before the images load and before the subscription, so a
            // MSGSETMINIMIZE message delivered afterwards can already reach SetRibbonMinimize.
            wrapperObj = new InteropWrapper();
            m_applicationMenu32 = RibbonControlResUtil.GetImageSource("ZWRC_APPLICATIONMENU", EnumResourceType.EnumResourcePicture, 32);
            m_applicationMenu48 = RibbonControlResUtil.GetImageSource("ZWRC_APPLICATIONMENU", EnumResourceType.EnumResourcePicture, 48);
            m_applicationMenuCustom32 = RibbonControlResUtil.GetImageSource("ZWRC_APPLICATIONMENU_CUSTOM", EnumResourceType.EnumResourcePicture, 32);
            m_applicationMenuCustom48 = RibbonControlResUtil.GetImageSource("ZWRC_APPLICATIONMENU_CUSTOM", EnumResourceType.EnumResourcePicture, 48);
            m_imageDot = RibbonControlResUtil.GetImageSource("ZWRC_DOT", EnumResourceType.EnumResourcePicture, 16);
            // Registers this control for MSGSETMINIMIZE, the message type notifyRibbonUIRecreated
            // sends and OnMessage handles.
            ZwWpfHelp.m_MsgCenter.SubscribeMsg(this, MsgType.MSGSETMINIMIZE);
        }

        /// <summary>
        /// Shorthand for _ribbon; the rest of the class uses both names for the same control.
        /// </summary>
        private Ribbon Ribbon
        {
            get { return _ribbon; }
        }

        /// <summary>
        /// Returns only the items that are RibbonTab instances, in item order, and skips any other
        /// kind of item. A ribbon with no tabs gives an empty list rather than null.
        /// </summary>
        private static List<RibbonTab> GetTabs(Ribbon ribbon)
        {
            List<RibbonTab> tabs = new List<RibbonTab>();
            foreach (object item in ribbon.Items)
            {
                RibbonTab tab = item as RibbonTab;
                if (null != tab)
                    tabs.Add(tab);
            }
            return tabs;
        }

        /// <summary>
        /// The contextual tab type of the selected tab; null when no tab or a plain tab is selected.
        /// </summary>
        private string GetContextualTabType()
        {
            RibbonTab tab = _ribbon.SelectedItem as RibbonTab;
            return null == tab ? null : tab.ContextualTabGroupHeader as string;
        }

        /// <summary>
        /// wParam is unboxed as int, so the sender must pass a boxed int; notifyRibbonUIRecreated
        /// sends the literal 1 or 0.
        /// </summary>
        public void OnMessage(MsgType nId, object wParam, object lParam)
        {
            if (MsgType.MSGSETMINIMIZE == nId)
                setRibbonDialogBarSize((int)wParam);
        }

        // Summary: Ribbon interface implementation
        public void notifyShowRibbon(bool bShowRibbon)
        {
            // Set only when hiding with MENUBAR at 0, so that the final step does not undo the
            // 32-pixel icon that minimizeRibbonDialogBar chose.
            bool bIsMenubarOff = false;
            // The value is unboxed as short below; a null value makes the MENUBAR test false, so a
            // missing variable is handled like a visible menu bar.
            object sysVarValue = Application.GetSystemVariable("MENUBAR");
            if (!bShowRibbon)
            {
                Ribbon.ZwIsClassic = "classic";

                // With the menu bar also off, the compact classic layout is used: a 26-pixel
                // application menu and a 32-pixel icon.
                if (sysVarValue != null && (short)sysVarValue == 0)
                {
                    bIsMenubarOff = true;
                    minimizeRibbonDialogBar();
                }
                else
                {
                    // The menu bar is still on, so the full-height application menu is kept; the
                    // icon is then reset to 48 at the end of the method.
                    wrapperObj.SetRibbonMinimize(0xff02);
                    minimizeApplicationMenu(false);
                }
            }
            else
            {
                if (sysVarValue != null && (short)sysVarValue == 0)
                {
                    // Minimized and expanded states get different codes: 0xff02 and 0xff01 here
                    // for "ribbon", the same pairing that setRibbonDialogBarSize uses.
                    if (Ribbon.IsMinimized)
                        wrapperObj.SetRibbonMinimize(0xff02);
                    else
                        wrapperObj.SetRibbonMinimize(0xff01);
                    Ribbon.ZwIsClassic = "ribbon";
                    if (null != ZwUCHelp.m_pGridRibbonMenu)
                    {
                        // The 51-pixel left margin is used whenever the ribbon is shown without
                        // the menu bar; the "both" layout below uses 0.
                        ZwUCHelp.m_pGridRibbonMenu.Margin = new Thickness(51, 1, 1, 0);
                        ZwUCHelp.m_pGridRibbonMenu.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    Ribbon.ZwIsClassic = "both";
                    // In "both" mode the codes pair as 0xff05 for minimized and 0xff04 for
                    // expanded, matching setRibbonDialogBarSize and restoreRibbonDialogBar.
                    if (Ribbon.IsMinimized)
                        wrapperObj.SetRibbonMinimize(0xff05);
                    else
                        wrapperObj.SetRibbonMinimize(0xff04);
                    if (null != ZwUCHelp.m_pGridRibbonMenu)
                    {
                        ZwUCHelp.m_pGridRibbonMenu.Margin = new Thickness(0, 1, 1, 0);
                        ZwUCHelp.m_pGridRibbonMenu.Visibility = Visibility.Visible;
                    }
                }
                minimizeApplicationMenu(false);
            }
            if(!bIsMenubarOff)
                setApplicationMainIconSize(48);
        }

        /// <summary>
        /// Acts only when the ribbon is about to appear while the menu bar is hidden; every other
        /// combination leaves the layout unchanged.
        /// </summary>
        public void notifyWillShowRibbon(bool bRibbonMenuBarVisible, bool bWillShowRibbon)
        {
            if(!bRibbonMenuBarVisible && bWillShowRibbon)
            {
                Ribbon.ZwIsClassic = "ribbon";
                if (null != ZwUCHelp.m_pGridRibbonMenu)
                {
                    ZwUCHelp.m_pGridRibbonMenu.Margin = new Thickness(51, 1, 1, 0);
                }
                // Uses the 0xff08 and 0xff07 pair, the same codes that setRibbonDialogBarSize
                // sends outside a ribbon workspace.
                if (Ribbon.IsMinimized)
                    wrapperObj.SetRibbonMinimize(0xff08);
                else
                    wrapperObj.SetRibbonMinimize(0xff07);
                minimizeApplicationMenu(false);
            }
        }

        /// <summary>
        /// Shows the caption panel and application icon border only when both flags are true.
        /// Otherwise it collapses them, sets the template's first row to 0 and the menu margin to
        /// 0.
        /// </summary>
        public void notifyShowRibbonElements(bool bRibbonMenuBarVisible, bool bShowRibbonElements)
        {
            Visibility visibility = Visibility.Visible;
            Thickness menuMargin = new Thickness(51, 1, 1, 0);
            // The starting values are replaced in both branches below, so the row height always
            // ends up as 0 or m_nIncreasedHeight.
            GridLength height = new GridLength(20, GridUnitType.Pixel);
            if (!bRibbonMenuBarVisible || !bShowRibbonElements)
            {
                visibility = Visibility.Collapsed;
                height = new GridLength(0, GridUnitType.Pixel);
                menuMargin = new Thickness(0, 1, 1, 0);
            }
            else
            {
                visibility = Visibility.Visible;
                // The row takes the height last stored by notifyChangeRibbonTabPosition; for
                // example, 0 if that method has not yet run.
                height = new GridLength(getIncreasedHeight(), GridUnitType.Pixel);
                object sysVarValue = Application.GetSystemVariable("MENUBAR");
                // MENUBAR at 1 gives a 0 margin, while 0 or a missing value gives 51, the same
                // margins that notifyShowRibbon sets for "both" and "ribbon".
                if (sysVarValue != null && (1 == (short)sysVarValue))
                {
                    menuMargin = new Thickness(0, 1, 1, 0);
                }
                else
                {
                    menuMargin = new Thickness(51, 1, 1, 0);
                }
            }
            if (null != ZwUCHelp.m_pWindowCaptionDockPanel)
            {
                ZwUCHelp.m_pWindowCaptionDockPanel.Visibility = visibility;
            }
            if (null != ZwUCHelp.m_pBorderRibbonAppMainIconEx)
            {
                ZwUCHelp.m_pBorderRibbonAppMainIconEx.Visibility = visibility;
            }
            if (null != ZwUCHelp.m_pGridRibbonMenu)
            {
                ZwUCHelp.m_pGridRibbonMenu.Margin = menuMargin;
            }
            // Each shared element is checked for null on its own, so any that are not yet created
            // are skipped while the rest are still updated.
            if (null != ZwUCHelp.m_pGridRibbonTemplate && null != ZwUCHelp.m_pGridRibbonTemplate.RowDefinitions && ZwUCHelp.m_pGridRibbonTemplate.RowDefinitions.Count > 0)
            {
                ZwUCHelp.m_pGridRibbonTemplate.RowDefinitions[0].Height = height;
            }
        }

        public int getIncreasedHeight()
        {
            return m_nIncreasedHeight;
        }

        /// <summary>
        /// The height is stored even outside a ribbon workspace, where the row itself is set to 0.
        /// A later notifyShowRibbonElements(true, true) can then restore the stored height.
        /// </summary>
        public void notifyChangeRibbonTabPosition(int nIncreasedHeight)
        {
            m_nIncreasedHeight = nIncreasedHeight;
            GridLength rowHeight = new GridLength(getIncreasedHeight(), GridUnitType.Pixel);
            if (!EvnoTec.ZaldeLix.ApplicationServices.Utilities.IsRibbonWorkspace())
            {
                rowHeight = new GridLength(0, GridUnitType.Pixel);
            }

            if (null != ZwUCHelp.m_pGridRibbonTemplate && null != ZwUCHelp.m_pGridRibbonTemplate.RowDefinitions && ZwUCHelp.m_pGridRibbonTemplate.RowDefinitions.Count > 0)
            {
                RowDefinition rowDefinition = ZwUCHelp.m_pGridRibbonTemplate.RowDefinitions[0];
                if (null != rowDefinition)
                {
                    rowDefinition.Height = rowHeight;
                }
            }
        }

        /// <summary>
        /// Replays the stored ribbon state after the UI is rebuilt: first the ribbon display mode
        /// from RIBBONSTATE, then the tab-hide setting from ZWRIBBONTABHIDE.
        /// </summary>
        public void notifyRibbonUIRecreated()
        {
            {
                object sysVarValue = Application.GetSystemVariable("RIBBONSTATE");
                if (sysVarValue != null)
                {
                    // Outside a ribbon workspace only RIBBONSTATE 1 has an effect, and it
                    // collapses the ribbon elements. Inside one, the value picks between showing
                    // the ribbon and the classic layout.
                    if (!EvnoTec.ZaldeLix.ApplicationServices.Utilities.IsRibbonWorkspace())
                    {
                        if (1 == (short)sysVarValue)
                            notifyShowRibbonElements(false, false);
                    }
                    else
                        notifyShowRibbon(1 == (short)sysVarValue);
                }
                object pTabHide = Application.GetSystemVariable("ZWRIBBONTABHIDE");
                if (pTabHide != null)
                {
                    // Any value other than 1 is sent as 0. The message reaches OnMessage, which
                    // passes it to setRibbonDialogBarSize.
                    if (1 == (short)pTabHide)
                    {
                        ZwWpfHelp.m_MsgCenter.SendMessage(null, null, MsgType.MSGSETMINIMIZE, 1, null);
                    }
                    else
                    {
                        ZwWpfHelp.m_MsgCenter.SendMessage(null, null, MsgType.MSGSETMINIMIZE, 0, null);
                    }
                }
            }
        }

        /// <summary>
        /// With the flag false this counts every tab. With it true it counts only tabs whose
        /// Visibility is Visible, so Hidden and Collapsed tabs are left out.
        /// </summary>
        public int numbOfRibbonTabs(bool bCheckRibbonTabVisible)
        {
            List<RibbonTab> tabs = GetTabs(_ribbon);
            if (!bCheckRibbonTabVisible)
            {
                return tabs.Count;
            }
            else
            {
                int nCount = 0;
                if (tabs.Count > 0)
                {
                    foreach (RibbonTab item in tabs)
                    {
                        if (null != item && Visibility.Visible == item.Visibility)
                            nCount++;
                    }
                }
                return nCount;
            }
        }

        /// <summary>
        /// A value of 1 minimizes the ribbon, and any other value expands it. The code sent to
        /// SetRibbonMinimize depends on the workspace and on ZwIsClassic.
        /// </summary>
        public void setRibbonDialogBarSize(int iZwRibbonTabHideValue)
        {
            if (!EvnoTec.ZaldeLix.ApplicationServices.Utilities.IsRibbonWorkspace())
            {
                if (iZwRibbonTabHideValue == 1)
                {
                    wrapperObj.SetRibbonMinimize(0xff08);
                    // Only this assignment is marshalled through the ribbon's dispatcher with
                    // Invoke, which waits until the dispatcher thread has run it.
                    Ribbon.Dispatcher.Invoke((Action)(() =>
                    {
                        Ribbon.IsMinimized = true;
                    }));
                }
                else
                {
                    Ribbon.IsMinimized = false;
                    wrapperObj.SetRibbonMinimize(0xff07);
                }
            }
            else
            {
                // ZwIsClassic is compared case-insensitively. In "classic" mode, or with any other
                // value, nothing changes inside a ribbon workspace.
                if (0 == string.Compare(Ribbon.ZwIsClassic, "ribbon", true))
                {
                    if (iZwRibbonTabHideValue == 1)
                    {
                        Ribbon.IsMinimized = true;
                        wrapperObj.SetRibbonMinimize(0xff02);
                    }
                    else
                    {
                        Ribbon.IsMinimized = false;
                        wrapperObj.SetRibbonMinimize(0xff01);
                    }
                }
                else if (0 == string.Compare(Ribbon.ZwIsClassic, "both", true))
                {
                    if (iZwRibbonTabHideValue == 1)
                    {
                        Ribbon.IsMinimized = true;
                        wrapperObj.SetRibbonMinimize(0xff05);
                    }
                    else
                    {
                        Ribbon.IsMinimized = false;
                        wrapperObj.SetRibbonMinimize(0xff04);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search that checks each child before its own descendants and returns the
        /// first match in that order, or null when the subtree holds none.
        /// </summary>
        private childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(obj);
            for (int i = 0; i < count; ++i)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                {
                    return (childItem)child;
                }
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }

        /// <summary>
        /// Sizes other than 32 and 48 are ignored. Nothing changes either when the application menu
        /// grid or an Image inside it cannot be found.
        /// </summary>
        public void setApplicationMainIconSize(int nSize)
        {
            if (32 == nSize || 48 == nSize)
            {
                System.Windows.Controls.Image img = null;
                if (null != ZwUCHelp.m_pGridRibbonApplicationMenu)
                {
                    // Takes the first Image found depth-first under the application menu grid and
                    // resizes it to a square of nSize pixels.
                    img = FindVisualChild<System.Windows.Controls.Image>(ZwUCHelp.m_pGridRibbonApplicationMenu);
                }
                if (null != img)
                {
                    img.Height = nSize;
                    img.Width = nSize;
                    if (32 == nSize)
                        (Ribbon.ApplicationMenu as RibbonMenuButton).SmallImageSource = m_bAppIconCustomized ? m_applicationMenuCustom32 : m_applicationMenu32;
                    else
                        (Ribbon.ApplicationMenu as RibbonMenuButton).SmallImageSource = m_bAppIconCustomized ? m_applicationMenuCustom48 : m_applicationMenu48;
                }
            }
        }

        /// <summary>
        /// Sets three heights together: 26, 27 and 27 pixels when minimized, or 50, 50 and 48 when
        /// not. The two borders are skipped when they are null.
        /// </summary>
        public void minimizeApplicationMenu(bool bMinimize)
        {
            Ribbon.ApplicationMenu.Height = bMinimize ? 26 : 50;
            if (null != ZwUCHelp.m_pBorderRibbonAppMainIconEx)
            {
                ZwUCHelp.m_pBorderRibbonAppMainIconEx.Height = bMinimize ? 27 : 50;
            }
            if (null != ZwUCHelp.m_pBorderRibbonAppMainIconIn)
            {
                ZwUCHelp.m_pBorderRibbonAppMainIconIn.Height = bMinimize ? 27 : 48;
            }
        }

        /// <summary>
        /// The compact classic layout: ZwIsClassic "classic", code 0xff06, the 26-pixel application
        /// menu and the 32-pixel icon.
        /// </summary>
        public void minimizeRibbonDialogBar()
        {
            Ribbon.ZwIsClassic = "classic";
            wrapperObj.SetRibbonMinimize(0xff06);
            minimizeApplicationMenu(true);
            setApplicationMainIconSize(32);
        }

        /// <summary>
        /// Rebuilds the layout from the three system variables. Missing values default to MENUBAR
        /// 0, RIBBONSTATE 1 and ZWRIBBONTABHIDE 0, and values outside 0 and 1 match no branch, so
        /// nothing changes.
        /// </summary>
        public void restoreRibbonDialogBar()
        {
            int iMenuBarVal = 0;
            int iRibbonState = 1;
            int iTabHide = 0;
            object menuBarValue = Application.GetSystemVariable("MENUBAR");
            object ribbonStateValue = Application.GetSystemVariable("RIBBONSTATE");
            object tabHideValue = Application.GetSystemVariable("ZWRIBBONTABHIDE");
            if (menuBarValue != null)
                iMenuBarVal = (short)menuBarValue;
            if (ribbonStateValue != null)
                iRibbonState = (short)ribbonStateValue;
            if (tabHideValue != null)
            {
                iTabHide = (short)tabHideValue;
            }
            // With tabs shown, the codes are 0xff01 for "ribbon" and 0xff04 for "both". The
            // tab-hide branch below uses 0xff02 and 0xff05 instead, and both branches send 0xff02
            // for "classic" with the menu bar on.
            if (0 == iTabHide)
            {
                // Both off gives the compact classic layout; every other pair keeps the
                // full-height menu and the 48-pixel icon.
                if (0 == iMenuBarVal && 0 == iRibbonState)
                    minimizeRibbonDialogBar();
                else if (1 == iMenuBarVal && 0 == iRibbonState)
                {
                    Ribbon.ZwIsClassic = "classic";
                    wrapperObj.SetRibbonMinimize(0xff02);
                    minimizeApplicationMenu(false);
                    setApplicationMainIconSize(48);
                }
                else if (0 == iMenuBarVal && 1 == iRibbonState)
                {
                    Ribbon.ZwIsClassic = "ribbon";
                    wrapperObj.SetRibbonMinimize(0xff01);
                    minimizeApplicationMenu(false);
                    setApplicationMainIconSize(48);
                }
                else if (1 == iMenuBarVal && 1 == iRibbonState)
                {
                    Ribbon.ZwIsClassic = "both";
                    wrapperObj.SetRibbonMinimize(0xff04);
                    minimizeApplicationMenu(false);
                    setApplicationMainIconSize(48);
                }
            }
            else
            {
                // For example, MENUBAR 1, RIBBONSTATE 1 and ZWRIBBONTABHIDE 1 reach the last
                // branch: "both" with code 0xff05.
                if (0 == iMenuBarVal && 0 == iRibbonState)
                    minimizeRibbonDialogBar();
                else if (1 == iMenuBarVal && 0 == iRibbonState)
                {
                    Ribbon.ZwIsClassic = "classic";
                    wrapperObj.SetRibbonMinimize(0xff02);
                    minimizeApplicationMenu(false);
                    setApplicationMainIconSize(48);
                }
                else if (0 == iMenuBarVal && 1 == iRibbonState)
                {
                    Ribbon.ZwIsClassic = "ribbon";
                    wrapperObj.SetRibbonMinimize(0xff02);
                    minimizeApplicationMenu(false);
                    setApplicationMainIconSize(48);
                }
                else if (1 == iMenuBarVal && 1 == iRibbonState)
                {
                    Ribbon.ZwIsClassic = "both";
                    wrapperObj.SetRibbonMinimize(0xff05);
                    minimizeApplicationMenu(false);
                    setApplicationMainIconSize(48);
                }
            }
        }

        /// <summary>
        /// Works only while a block editor contextual tab is selected. The states button is enabled
        /// when the edited block has a visibility parameter, and the mode, show and hide buttons
        /// follow its enabled state.
        /// </summary>
        public void UpdateBEditTabElement()
        {
            string strTabType = GetContextualTabType();
            if (String.IsNullOrEmpty(strTabType))
                return;
            if (strTabType == "AcBlockEditorInProgress" || strTabType == "ZwBlockEditorInProgress")
            {
                if(null != m_ribbonBlockVisibilityStatesButton)
                {
                    EvnoTec.ZaldeLix.ApplicationServices.VisibilityStateInfo pInfo = EvnoTec.ZaldeLix.ApplicationServices.Utilities.GetBEditorVisibilityData();
                    m_ribbonBlockVisibilityStatesButton.IsEnabled = pInfo.m_bHasVisibilityParameter;
                    if (pInfo.m_bHasVisibilityParameter && null != m_ribbonBlockVisibilityStatesComboBox)
                    {
                        // The clear, the refill and the SelectedIndex change are all made with
                        // CanSendMsg false; it is set back to true once the list is rebuilt.
                        m_ribbonBlockVisibilityStatesComboBox.CanSendMsg = false;
                        m_ribbonBlockVisibilityStatesComboBox.Items.Clear();
                        if (pInfo.m_bHasVisibilityParameter && pInfo.m_listStates != null && pInfo.m_listStates.Count > 0)
                        {
                            foreach (string item in pInfo.m_listStates)
                            {
                                if (!string.IsNullOrEmpty(item))
                                    m_ribbonBlockVisibilityStatesComboBox.Items.Add(item);
                            }
                            // The editor's index counts every state, so the empty names skipped
                            // above are taken off it to find the current state in the list.
                            int nCurrentState = pInfo.m_nCurrentState;
                            // For example, states "A", "", "B" with current state 2: one empty
                            // name comes before it, so index 1 is selected, which is "B" in the
                            // list "A", "B".
                            for (int i = 0; i < pInfo.m_nCurrentState && i < pInfo.m_listStates.Count; i++)
                            {
                                if (string.IsNullOrEmpty(pInfo.m_listStates[i]))
                                    nCurrentState--;
                            }
                            m_ribbonBlockVisibilityStatesComboBox.SelectedIndex = nCurrentState;
                        }
                        else
                        {
                            // With a visibility parameter but no states, a single resource string
                            // is shown and selected so that the combo box is not empty.
                            m_ribbonBlockVisibilityStatesComboBox.Items.Add(RibbonControlResUtil.GetString("ID_RB4264"));
                            m_ribbonBlockVisibilityStatesComboBox.SelectedIndex = 0;
                        }
                        m_ribbonBlockVisibilityStatesComboBox.CanSendMsg = true;
                    }
                }
                if (null != m_ribbonBlockVisibilityModeButton)
                {
                    m_ribbonBlockVisibilityModeButton.IsEnabled = m_ribbonBlockVisibilityStatesButton.IsEnabled;
                }
                if (null != m_ribbonBlockVisibilityShowButton)
                {
                    m_ribbonBlockVisibilityShowButton.IsEnabled = m_ribbonBlockVisibilityStatesButton.IsEnabled;
                }
                if (null != m_ribbonBlockVisibilityHideButton)
                {
                    m_ribbonBlockVisibilityHideButton.IsEnabled = m_ribbonBlockVisibilityStatesButton.IsEnabled;
                }
            }
        }

        /// <summary>
        /// Works only while a point cloud contextual tab is selected. It enables the crop controls
        /// from the current crop state and syncs the stylization and boundary drop-downs with the
        /// point cloud.
        /// </summary>
        public void UpdatePointCloudTabElement()
        {
            string strTabType = GetContextualTabType();
            if (String.IsNullOrEmpty(strTabType))
                return;
            if (strTabType == "AcPointCloudExSelected" || strTabType == "ZwPointCloudExSelected")
            {
                if (null != m_ribbonPointCloudUncropDropDown)
                {
                    m_ribbonPointCloudUncropDropDown.IsEnabled = PointCloudExNet.findCurrentCrop();
                }
                if (null != m_ribbonPointCloudColorDropDown)
                {
                    int type = PointCloudExNet.getStylizationType();
                    // Stylization types 1 to 6 map to items 0 to 5; for example, type 3 selects
                    // item 2 and copies its tooltip, label and large image onto the drop-down.
                    if (type >= 1 && type <= 6)
                    {
                        RibbonMenuItem item = m_ribbonPointCloudColorDropDown.Items[type - 1] as RibbonMenuItem;
                        UpdateSplitButtonCurrentValue(m_ribbonPointCloudColorDropDown, item);
                        m_ribbonPointCloudColorDropDown.Label = item.Header as string;
                        if(null != item.ImageSource)
                        {
                            m_ribbonPointCloudColorDropDown.LargeImageSource = item.ImageSource;
                        }
                    }
                    else if(type == 0)
                    {
                        RibbonMenuItem item = m_ribbonPointCloudColorDropDown.Items[0] as RibbonMenuItem;
                        m_ribbonPointCloudColorDropDown.ToolTipTitle = RibbonControlResUtil.GetString("ID_RB4412");
                        m_ribbonPointCloudColorDropDown.ToolTipDescription = RibbonControlResUtil.GetString("ID_RB4413");
                        m_ribbonPointCloudColorDropDown.ToolTipFooterTitle = RibbonControlResUtil.GetString("ID_RB1043");
                        m_ribbonPointCloudColorDropDown.ToolTipOpenedEvent = item.ToolTipOpenedEvent;
                        m_ribbonPointCloudColorDropDown.ToolTipClosedEvent = item.ToolTipClosedEvent;
                        m_ribbonPointCloudColorDropDown.ToolTipLoadFooterInfoEvent = null;
                        m_ribbonPointCloudColorDropDown.ToolTipFooterDescription = null;
                        m_ribbonPointCloudColorDropDown.ToolTipFooterImageSource = null;
                        m_ribbonPointCloudColorDropDown.Tag = null;
                        m_ribbonPointCloudColorDropDown.LargeImageSource = RibbonControlResUtil.GetImageSource("ZWRC_POINTCLOUDSTYLIZE_VARIOUS", EnumResourceType.EnumResourcePicture, 32);
                        m_ribbonPointCloudColorDropDown.Label = RibbonControlResUtil.GetString("ID_RB4310");
                    }
                    else
                    {
                        // Negative types and types above 6 fall back to item 0.
                        RibbonMenuItem item = m_ribbonPointCloudColorDropDown.Items[0] as RibbonMenuItem;
                        UpdateSplitButtonCurrentValue(m_ribbonPointCloudColorDropDown, item);
                        m_ribbonPointCloudColorDropDown.Label = item.Header as string;
                        if (null != item.ImageSource)
                        {
                            m_ribbonPointCloudColorDropDown.LargeImageSource = item.ImageSource;
                        }
                    }

                    // Each bit of the returned mask enables one item: 0x0001 item 2, 0x0002 item 4
                    // and 0x0004 item 5. For example, a mask of 5 enables items 2 and 5 and
                    // disables item 4.
                    int iStyleType = PointCloudExNet.getCanStylizationType();
                    RibbonMenuItem StylePColor = m_ribbonPointCloudColorDropDown.Items[2] as RibbonMenuItem;
                    RibbonMenuItem StylePPColor = m_ribbonPointCloudColorDropDown.Items[5] as RibbonMenuItem;
                    RibbonMenuItem StyleProperty = m_ribbonPointCloudColorDropDown.Items[4] as RibbonMenuItem;
                    if ((iStyleType & 0x0001) == 0)
                    {
                        StylePColor.IsEnabled = false;
                    }
                    else
                    {
                        StylePColor.IsEnabled = true;
                    }
                    if ((iStyleType & 0x0002) == 0)
                    {
                        StyleProperty.IsEnabled = false;
                    }
                    else
                    {
                        StyleProperty.IsEnabled = true;
                    }
                    if ((iStyleType & 0x0004) == 0)
                    {
                        StylePPColor.IsEnabled = false;
                    }
                    else
                    {
                        StylePPColor.IsEnabled = true;
                    }
                }
                if (null != m_ribbonPointCloudBoundaryDropDown)
                {
                    int num =  m_ribbonPointCloudBoundaryDropDown.Items.Count;
                    // The boundary is synced only when the drop-down holds exactly three items, so
                    // the indexes 0 to 2 below always exist.
                    if (num == 3)
                    {
                        int nIndex = 0;
                        ZwPointCloudExNet.PointCloudBoundary pointCloudBoundary = PointCloudExNet.getPointCloudBoundary();
                        // noneBoundary selects item 2, frameBoundary item 1 and fittingBoundary
                        // item 0; any other value keeps index 0.
                        switch (pointCloudBoundary)
                        {
                            case ZwPointCloudExNet.PointCloudBoundary.noneBoundary:
                                {
                                    nIndex = 2;
                                }
                                break;
                            case ZwPointCloudExNet.PointCloudBoundary.frameBoundary:
                                {
                                    nIndex = 1;
                                }
                                break;
                            case ZwPointCloudExNet.PointCloudBoundary.fittingBoundary:
                                {
                                    nIndex = 0;
                                }
                                break;
                            default:
                                break;
                        }
                        RibbonMenuItem item = m_ribbonPointCloudBoundaryDropDown.Items[nIndex] as RibbonMenuItem;
                        UpdateSplitButtonCurrentValue(m_ribbonPointCloudBoundaryDropDown, item);
                        if (null != item.ImageSource)
                        {
                            // The small image comes from the item's SmallImageSource when it is
                            // set, otherwise from its ImageSource. Neither is applied when
                            // ImageSource is null.
                            m_ribbonPointCloudBoundaryDropDown.SmallImageSource = (null!=item.SmallImageSource)?item.SmallImageSource : item.ImageSource;
                        }
                        m_ribbonPointCloudBoundaryDropDown.Label = item.Header as string;
                    }
                }
                if (null != m_ribbonPointCloudCropInverToggleButton)
                {
                    m_ribbonPointCloudCropInverToggleButton.IsEnabled = PointCloudExNet.findCurrentCrop();
                    m_ribbonPointCloudCropInverToggleButton.IsChecked = PointCloudExNet.getCroppingInvert();
                }
                if (null != m_ribbonPointCloudCropShowHideToggleButton)
                {
                    m_ribbonPointCloudCropShowHideToggleButton.IsEnabled = PointCloudExNet.findCurrentCrop();
                    m_ribbonPointCloudCropShowHideToggleButton.IsChecked = PointCloudExNet.getCropShow();
                }
                if (null != m_ribbonPointCloudCropDropDown)
                {
                    // Cropping is disabled while the current view is in perspective mode.
                    m_ribbonPointCloudCropDropDown.IsEnabled = !PointCloudExNet.IsCurrentInPerspectiveMode();
                }
            }
        }

        /// <summary>
        /// Works only while a hatch creation or hatch selection contextual tab is selected.
        /// </summary>
        public void UpdateHatchTabElement()
        {
            string strTabType = GetContextualTabType();
            if (String.IsNullOrEmpty(strTabType))
                return;
            if (strTabType == "ZwHatchSelected" || strTabType == "ZwHatchCreation" || strTabType == "AcHatchCreation" || strTabType == "AcHatchSelected")
            {
                // The dirty flag and calcHatchInfo come before the three updaters, so their
                // HatchNet queries run after this recalculation.
                HatchNet.isDirty = true;
                HatchNet.calcHatchInfo();
                UpdateHatchTabButton();
                UpdateHatchTabToggleButton();
                UpdateHatchSplitButton();
            }
        }

        private void UpdateHatchTabButton()
        {
            if (null != m_ribbonHatchSeparateButton)
            {
                m_ribbonHatchSeparateButton.IsEnabled = HatchNet.canSeparate();
            }
        }

        private void UpdateHatchTabToggleButton()
        {
            if (null != m_ribbonHatchAssociativeToggle)
            {
                m_ribbonHatchAssociativeToggle.IsChecked = HatchNet.isAssociative();
            }
        }

        private void UpdateHatchSplitButton()
        {
            // Runs only when the type drop-down holds exactly four items, so every index chosen
            // below is in range.
            if (null != m_ribbonHatchTypeDropDown && 4 == m_ribbonHatchTypeDropDown.Items.Count)
            {
                // Hatch types 0 to 3 map to items 0 to 3; any other type falls back to item 0.
                int nType = HatchNet.getHatchType();
                RibbonMenuItem item = m_ribbonHatchTypeDropDown.Items[(nType >= 0 && nType <= 3) ? nType : 0] as RibbonMenuItem;
                UpdateSplitButtonCurrentValue(m_ribbonHatchTypeDropDown, item);
                m_ribbonHatchTypeDropDown.Label = item.Header as string;
                if (null != item.ImageSource)
                {
                    m_ribbonHatchTypeDropDown.LargeImageSource = item.ImageSource;
                }
            }
        }

        /// <summary>
        /// Refreshes the mtext controls only while an mtext editor contextual tab is selected; any
        /// other tab, or no tab at all, returns at once.
        /// </summary>
        public void UpdateMtextTabElement()
        {
            string strTabType = GetContextualTabType();
            if (String.IsNullOrEmpty(strTabType))
                return;
            if (strTabType == "ZwMtextEditor" || strTabType == "AcMtextEditor")
            {
                UpdateMtextSplitButton();
                UpdateMtextTabButton();
                UpdateMtextTabToggleButton();
            }
        }

        /// <summary>
        /// Copies the chosen item's tooltip texts, tooltip events, footer image and Tag onto the
        /// split button so that the button reflects that item. Nothing changes when either argument
        /// is null.
        /// </summary>
        private void UpdateSplitButtonCurrentValue(RibbonSplitButton ribbonSplitBtn, RibbonMenuItem item)
        {
            if (null == ribbonSplitBtn || null == item)
                return;
            ribbonSplitBtn.ToolTipTitle = item.ToolTipTitle;
            ribbonSplitBtn.ToolTipDescription = item.ToolTipDescription;
            ribbonSplitBtn.ToolTipFooterTitle = item.ToolTipFooterTitle;
            ribbonSplitBtn.ToolTipOpenedEvent = item.ToolTipOpenedEvent;
            ribbonSplitBtn.ToolTipClosedEvent = item.ToolTipClosedEvent;
            ribbonSplitBtn.ToolTipLoadFooterInfoEvent = item.ToolTipLoadFooterInfoEvent;
            ribbonSplitBtn.ToolTipFooterDescription = item.ToolTipFooterDescription;
            ribbonSplitBtn.ToolTipFooterImageSource = item.ToolTipFooterImageSource;
            ribbonSplitBtn.Tag = item.Tag;
        }
    }
}
