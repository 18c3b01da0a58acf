/*
 * A WPF window that stands in for the host application around the ribbon control, so that the
 * ribbon's calls and events can be tried by hand. The constructor seeds the host state before
 * InitializeComponent creates the XAML elements. It then hands the host window's elements to
 * ZwUCHelp, adds a row of buttons that each either toggle a system variable or call one IRibbonUI
 * method, and subscribes to the ribbon's controls. Every button click and every logged control
 * event ends in ShowState. ShowState writes the system variables, the ribbon's layout fields and
 * the sizes of the handed-over elements into one status line, so each call's effect can be read
 * off.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CppInteropWrapper;
using EvnoTec.ZaldeLix.ApplicationServices;
using ZwHelperClassesCS;
using ZwRibbonBase;
using ZwRibbonControls;
using ZwRibbonSupport;
using HostApplication = EvnoTec.ZaldeLix.ApplicationServices.Application;
using Ribbon = EvnoTec.Controls.ZwRibbon.Ribbon;

namespace ZwRibbonExample
{
    /// <summary>
    /// Does the host's part: holds the host window's elements, sets the host state through the
    /// stand-ins, drives the ribbon UI through IRibbonUI and listens to the controls' events.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The XAML ribbon control seen through its interface; it can only be set after
        /// InitializeComponent, because m_cuiRibbon is null before that.
        /// </summary>
        private readonly IRibbonUI m_ribbonUI;
        /// <summary>
        /// Kept so that the HideRibbonCollapsedBtn command can re-read this button's visibility
        /// after a toggle.
        /// </summary>
        private Button m_collapseButton;

        /// <summary>
        /// WPF needs a single-threaded apartment for its UI thread; the window runs as the
        /// application's main window.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            new System.Windows.Application().Run(new MainWindow());
        }

        public MainWindow()
        {
            // Runs before InitializeComponent, so the host state is already in place when the
            // ribbon and the other XAML elements are created.
            SetHostState();
            InitializeComponent();
            m_ribbonUI = m_cuiRibbon;
            // ShowState reads these same elements back, so changes the ribbon makes to their
            // sizes, margins or visibility show up in the status line.
            ZwUCHelp.m_pGridRibbonMenu = m_ribbonMenuGrid;
            ZwUCHelp.m_pWindowCaptionDockPanel = m_captionDockPanel;
            ZwUCHelp.m_pBorderRibbonAppMainIconEx = m_appIconOuterBorder;
            ZwUCHelp.m_pBorderRibbonAppMainIconIn = m_appIconInnerBorder;
            ZwUCHelp.m_pGridRibbonTemplate = m_ribbonTemplateGrid;
            ZwUCHelp.m_pGridRibbonApplicationMenu = m_applicationMenuGrid;

            // The buttons are appended to m_commands in the order of these calls.
            AddCommand("MENUBAR", () => ToggleSysVar("MENUBAR"));
            AddCommand("RIBBONSTATE", () => ToggleSysVar("RIBBONSTATE"));
            AddCommand("Ribbon workspace", () => Utilities.m_bRibbonWorkspace = !Utilities.m_bRibbonWorkspace);
            AddCommand("HideRibbonCollapsedBtn", () =>
            {
                ToggleSysVar("HideRibbonCollapsedBtn");
                // The field is assigned further down, but this lambda runs only on a click, by
                // which time the field is set.
                m_collapseButton.Visibility = ZwRibbonControls.CuiRibbon.getCollapsedBtnVisible();
            });
            AddCommand("Recreate", () => m_ribbonUI.notifyRibbonUIRecreated());
            AddCommand("Restore", () => m_ribbonUI.restoreRibbonDialogBar());
            AddCommand("Show ribbon", () => m_ribbonUI.notifyShowRibbon(true));
            AddCommand("Hide ribbon", () => m_ribbonUI.notifyShowRibbon(false));
            AddCommand("Will show ribbon", () => m_ribbonUI.notifyWillShowRibbon(false, true));
            AddCommand("Show elements", () => m_ribbonUI.notifyShowRibbonElements(true, true));
            AddCommand("Hide elements", () => m_ribbonUI.notifyShowRibbonElements(true, false));
            // The same call as on Loaded, but with 24 instead of 20, so a click shows the effect
            // of a different height.
            AddCommand("Tab position", () => m_ribbonUI.notifyChangeRibbonTabPosition(24));
            AddCommand("Minimize bar", () => m_ribbonUI.minimizeRibbonDialogBar());
            AddCommand("Short menu", () => m_ribbonUI.minimizeApplicationMenu(true));
            AddCommand("Icon 32", () => m_ribbonUI.setApplicationMainIconSize(32));
            AddCommand("Icon 48", () => m_ribbonUI.setApplicationMainIconSize(48));
            m_collapseButton = AddCommand("Collapse tabs", () =>
            {
                // The host's collapse button flips ZWRIBBONTABHIDE and resizes the ribbon by it.
                ToggleSysVar("ZWRIBBONTABHIDE");
                // ToggleSysVar always stores a boxed short 0 or 1, so this cast holds; for
                // example, 0 becomes 1 and then setRibbonDialogBarSize(1) is called.
                m_ribbonUI.setRibbonDialogBarSize((short)HostApplication.GetSystemVariable("ZWRIBBONTABHIDE"));
            });
            // Initial visibility, taken while HideRibbonCollapsedBtn is still 1 from SetHostState.
            m_collapseButton.Visibility = ZwRibbonControls.CuiRibbon.getCollapsedBtnVisible();
            AddCommand("Visibility states", () =>
            {
                // This is the shared list in Utilities, so the edit changes the host state
                // directly. Each click alternates between no states and the two states set in
                // SetHostState, and then asks the ribbon to rebuild its block-editor tab.
                List<string> states = Utilities.m_BEditorVisibilityData.m_listStates;
                if (states.Count > 0)
                    states.Clear();
                else
                    states.AddRange(new[] { "Open", "Closed" });
                m_ribbonUI.UpdateBEditTabElement();
            });

            // SelectionChanged is a routed event, so this handler also receives selections
            // bubbling up from combo boxes and galleries inside the ribbon;
            // Ribbon_SelectionChanged filters them out.
            m_cuiRibbon.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(Ribbon_SelectionChanged));
            FillControls();
            // The recreation notice and the tab offset of 20 are sent only once the window's
            // elements are loaded; the status line is then filled for the first time.
            Loaded += (sender, e) =>
            {
                m_ribbonUI.notifyRibbonUIRecreated();
                m_ribbonUI.notifyChangeRibbonTabPosition(20);
                ShowState();
            };
        }

        /// <summary>
        /// System variables are stored as boxed shorts because ToggleSysVar and the collapse
        /// command unbox them as short; a boxed int would make that unboxing throw.
        /// </summary>
        private static void SetHostState()
        {
            HostApplication.SetSystemVariable("MENUBAR", (short)0);
            HostApplication.SetSystemVariable("RIBBONSTATE", (short)1);
            HostApplication.SetSystemVariable("ZWRIBBONTABHIDE", (short)0);
            HostApplication.SetSystemVariable("HideRibbonCollapsedBtn", (short)1);
            Utilities.m_bRibbonWorkspace = true;

            Utilities.m_BEditorVisibilityData.m_bHasVisibilityParameter = true;
            Utilities.m_BEditorVisibilityData.m_listStates.AddRange(new[] { "Open", "Closed" });
            Utilities.m_BEditorVisibilityData.m_nCurrentState = 1;

            MtextNet.m_bSelected = true;
            MtextNet.m_bSimpleMtext = true;
            MtextNet.m_bNotDimOrTableType = true;
            MtextNet.m_bMultipleParagraphs = true;
            MtextNet.m_bCanUndo = true;
            MtextNet.m_bUseLineSpacing = true;
            // 2.5 is one of the sizes FillControls lists, so the font size box finds an item to
            // select.
            MtextNet.m_dLineSpacing = 1.5;
            MtextNet.m_nAttachmentType = 1;
            MtextNet.m_bNumberingEnabled = true;
            MtextNet.m_bAutolistEnabled = true;
            MtextNet.m_nNumberType = 1;
            MtextNet.m_nColumnType = 1;
            MtextNet.m_bShowToolbar = true;
            MtextNet.m_bShowWYSIWYG = true;
            MtextNet.m_bBold = true;
            MtextNet.m_strFontName = "Arial";
            MtextNet.m_bCanStack = true;
            MtextNet.m_bCanSuperscriptOrSubscript = true;
            MtextNet.m_nAlignType = 1;
            MtextNet.m_bRulerStatus = true;
            MtextNet.m_dTextSize = 2.5;

            HatchNet.m_bHatchAssociative = true;
            HatchNet.m_nHatchType = 2;

            SectionNet.m_bOnlyOneSectionInSelection = true;
            SectionNet.m_nSectionType = 3;

            PointCloudExNet.m_bCurrentCrop = true;
            PointCloudExNet.m_bCropShow = true;
            PointCloudExNet.m_nStylizationType = 3;
            PointCloudExNet.m_nCanStylizationType = 0x5;
            PointCloudExNet.m_boundary = ZwPointCloudExNet.PointCloudBoundary.frameBoundary;
        }

        private void FillControls()
        {
            // Items are stored as strings formatted by getStringWithPrecision, so that the lookup
            // below compares like with like.
            foreach (double size in new[] { 1.0, 2.5, 3.5, 5.0, 10.0 })
                m_fontSizeBox.Items.Add(MtextNet.getStringWithPrecision(size));
            m_fontSizeBox.Value = MtextNet.textSize();
            // With text size 2.5, the text is "2.5" and the index is 1. A size not in the list
            // gives -1, which leaves nothing selected.
            m_fontSizeBox.SelectedIndex = m_fontSizeBox.Items.IndexOf(MtextNet.getStringWithPrecision(MtextNet.textSize()));
            foreach (string font in new[] { "Arial", "Times New Roman", "txt.shx" })
                m_fontStyleBox.Items.Add(font);
            for (int i = 0; i < 8; i++)
                m_styleGallery.Items.Add(new FontMetaInfo());

            // Handlers are attached only after the initial selection, so that selection is not
            // logged.
            m_fontSizeBox.ZwWpfEvent += Control_ZwWpfEvent;
            m_fontStyleBox.ZwWpfEvent += Control_ZwWpfEvent;
            m_cropStateBox.ZwWpfEvent += Control_ZwWpfEvent;
            m_cellColorBox.ZwWpfEvent += Control_ZwWpfEvent;
            m_styleGallery.ZwWpfEvent += Control_ZwWpfEvent;
            m_styleGallery.ItemClickEvent += (sender, e) => Log("style gallery: item " + m_styleGallery.SelectedIndex + " clicked");
        }

        /// <summary>
        /// Every control subscribed here is a FrameworkElement, so the cast holds; the log line is
        /// the XAML name, the event kind and the payload.
        /// </summary>
        private void Control_ZwWpfEvent(object sender, EnumEvent nEvent, ZwWpfEventArgs e)
        {
            Log(((FrameworkElement)sender).Name + ": " + nEvent + " " + e.Data);
        }

        /// <summary>
        /// A tab change is a change of the active panel, and the contextual tabs are refreshed
        /// from the host state.
        /// </summary>
        private void Ribbon_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the Ribbon's own selection, which is a tab change, gets through; selections
            // from controls inside the ribbon stop here.
            if (!(e.OriginalSource is Ribbon))
                return;
            // Every subscriber to this message type is notified, with null parameters.
            ZwWpfHelp.m_MsgCenter.SendMessage(this, null, MsgType.ZwWPF_ACTIVE_WRAPPANEL_CHANGED, null, null);
            m_ribbonUI.UpdateBEditTabElement();
            m_ribbonUI.UpdatePointCloudTabElement();
            m_ribbonUI.UpdateHatchTabElement();
            m_ribbonUI.UpdateSectionTabElement();
            m_ribbonUI.UpdateMtextTabElement();
        }

        /// <summary>
        /// The command runs before ShowState, so the status line always shows the state after the
        /// command. The button is returned so a caller can keep it.
        /// </summary>
        private Button AddCommand(string label, Action command)
        {
            Button button = new Button { Content = label, Margin = new Thickness(2), Padding = new Thickness(4, 0, 4, 0) };
            button.Click += (sender, e) =>
            {
                command();
                ShowState();
            };
            m_commands.Children.Add(button);
            return button;
        }

        /// <summary>
        /// 1 becomes 0; anything else, including null for a variable never set, becomes 1. A stored
        /// value that is not a short makes the unboxing throw.
        /// </summary>
        private static void ToggleSysVar(string name)
        {
            object value = HostApplication.GetSystemVariable(name);
            HostApplication.SetSystemVariable(name, (short)(value != null && (short)value == 1 ? 0 : 1));
        }

        private void Log(string text)
        {
            // Inserted at index 0, so the newest entry is on top.
            m_log.Items.Insert(0, text);
            // The controls change the host state after their events, so it is read once they are done.
            Dispatcher.BeginInvoke(new Action(ShowState));
        }

        private void ShowState()
        {
            // Precondition: the ribbon control's content must be the ZwRibbon Ribbon, or this cast
            // throws.
            Ribbon ribbon = (Ribbon)m_cuiRibbon.Content;
            // The two numbOfRibbonTabs calls differ only in the bCheckRibbonTabVisible flag: false
            // is shown as "tabs" and true as "visible". The frame code is shown in hexadecimal.
            m_state.Text = string.Format(
                "MENUBAR={0} RIBBONSTATE={1} ZWRIBBONTABHIDE={2} workspace={3} | layout={4} frame code=0x{5:X} minimized={6} " +
                "menu height={7} icon borders={8}/{9} menu margin={10} caption={11} row 0={12} tabs={13} visible={14} | text size={15}",
                HostApplication.GetSystemVariable("MENUBAR"), HostApplication.GetSystemVariable("RIBBONSTATE"),
                HostApplication.GetSystemVariable("ZWRIBBONTABHIDE"), Utilities.m_bRibbonWorkspace,
                ribbon.ZwIsClassic, InteropWrapper.m_nRibbonMinimizeCode, ribbon.IsMinimized, ribbon.ApplicationMenu.Height,
                m_appIconOuterBorder.Height, m_appIconInnerBorder.Height, m_ribbonMenuGrid.Margin, m_captionDockPanel.Visibility,
                m_ribbonTemplateGrid.RowDefinitions[0].Height, m_ribbonUI.numbOfRibbonTabs(false), m_ribbonUI.numbOfRibbonTabs(true),
                MtextNet.textSize());
        }
    }
}
