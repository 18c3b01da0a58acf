/*
 * Refreshes the multiline-text and section contextual ribbon controls from the editor state that
 * MtextNet and SectionNet report. Each update method reads fresh values on every call and writes
 * them into controls held in m_ fields. A control that is null is skipped. A dropdown is touched
 * only when its item count matches the expected layout, because fixed item indices are used
 * throughout. A chosen menu entry is marked by giving it the shared m_imageDot image after the
 * other entries are cleared.
 */
using System.Windows;
using EvnoTec.Controls.ZwRibbon;

namespace ZwRibbonControls {
    public partial class CuiRibbon : System.Windows.Controls.UserControl, ZwRibbonBase.IRibbonUI, ZwRibbonBase.IZwWpfMsg {
        /// <summary>
        /// Brings every multiline-text dropdown and split button in line with the editor. In each
        /// menu that passes the count check, item 0 is treated as a title and collapsed, so only
        /// the real choices appear when the menu opens.
        /// </summary>
        private void UpdateMtextSplitButton() {
            if (m_ribbonMtextCaseConversionDropDown != null) {
                // The exact count of 3 guards the fixed index 0 below; a menu with any other count
                // keeps its title visible but still has its enabled state updated.
                if (m_ribbonMtextCaseConversionDropDown.Items.Count == 3) {
                    RibbonMenuItem caseTitle = m_ribbonMtextCaseConversionDropDown.Items[0] as RibbonMenuItem;
                    if (caseTitle != null) {
                        caseTitle.Visibility = Visibility.Collapsed;
                    }
                }
                m_ribbonMtextCaseConversionDropDown.IsEnabled = MtextNet.IsSelected();
            }
            if (m_ribbonMtextAdjustMenu != null && m_ribbonMtextAdjustMenu.Items.Count == 10) {
                RibbonMenuItem adjustTitle = m_ribbonMtextAdjustMenu.Items[0] as RibbonMenuItem;
                if (adjustTitle != null) {
                    adjustTitle.Visibility = Visibility.Collapsed;
                }
                // The attachment type is used directly as an index into the 10 items, with no
                // mapping table, so the menu order must match the numbering that
                // getCurrentAttachmentType returns.
                int attachmentIndex = MtextNet.getCurrentAttachmentType();
                RibbonMenuItem attachmentItem = m_ribbonMtextAdjustMenu.Items[attachmentIndex] as RibbonMenuItem;
                UpdateSplitButtonCurrentValue(m_ribbonMtextAdjustMenu, attachmentItem);
                // The split button shows the current item's header as its label. The large image
                // is replaced only when the item has one, so otherwise the previous image stays.
                m_ribbonMtextAdjustMenu.Label = (string)attachmentItem.Header;
                if (attachmentItem.ImageSource != null) {
                    m_ribbonMtextAdjustMenu.LargeImageSource = attachmentItem.ImageSource;
                }
            }
            if (m_ribbonMtextRowSpacingDropDown != null && m_ribbonMtextRowSpacingDropDown.Items.Count == 7) {
                RibbonMenuItem spacingTitle = m_ribbonMtextRowSpacingDropDown.Items[0] as RibbonMenuItem;
                if (spacingTitle != null) {
                    spacingTitle.Visibility = Visibility.Collapsed;
                }
                // Every dot is cleared first so that at most one spacing entry is marked. When
                // line spacing is not in use, the menu is left with no mark at all.
                for (int i = 0; i < m_ribbonMtextRowSpacingDropDown.Items.Count; i++) {
                    (m_ribbonMtextRowSpacingDropDown.Items[i] as RibbonMenuItem).ImageSource = null;
                }
                if (MtextNet.isUseLineSpacing()) {
                    double lineSpacing = MtextNet.getCurrentLineSpacing();
                    int spacingIndex = -1;
                    // The comparisons are exact, so only 1, 1.5, 2 and 2.5 map to items 1 to 4.
                    // For example, 1.5 gives index 2, while 1.25 leaves -1 and no entry is dotted.
                    if (lineSpacing.Equals(1d)) {
                        spacingIndex = 1;
                    } else if (lineSpacing.Equals(1.5)) {
                        spacingIndex = 2;
                    } else if (lineSpacing.Equals(2d)) {
                        spacingIndex = 3;
                    } else if (lineSpacing.Equals(2.5)) {
                        spacingIndex = 4;
                    }
                    if (spacingIndex > 0) {
                        (m_ribbonMtextRowSpacingDropDown.Items[spacingIndex] as RibbonMenuItem).ImageSource = m_imageDot;
                    }
                }
                m_ribbonMtextRowSpacingDropDown.IsEnabled = MtextNet.isSimpleMtext();
            }
            // The numbering menu layout assumed here is: item 0 title, items 1 to 5 numbering
            // choices, item 6 autolist, item 7 detect space, item 8 the numbering switch.
            if (m_ribbonMtextNumberMenu != null && m_ribbonMtextNumberMenu.Items.Count == 9) {
                RibbonMenuItem numberTitle = m_ribbonMtextNumberMenu.Items[0] as RibbonMenuItem;
                if (numberTitle != null) {
                    numberTitle.Visibility = Visibility.Collapsed;
                }
                // numberingOn starts true and stays true if item 8 is not a RibbonMenuItem.
                // Otherwise it follows the dot just assigned, so it mirrors isNumberingEnabled.
                bool numberingOn = true;
                RibbonMenuItem numberingItem = m_ribbonMtextNumberMenu.Items[8] as RibbonMenuItem;
                if (numberingItem != null) {
                    numberingItem.ImageSource = MtextNet.isNumberingEnabled() ? m_imageDot : null;
                    numberingOn = numberingItem.ImageSource != null;
                }
                RibbonMenuItem autolistItem = m_ribbonMtextNumberMenu.Items[6] as RibbonMenuItem;
                if (autolistItem != null) {
                    autolistItem.ImageSource = MtextNet.isAutolistEnabled() ? m_imageDot : null;
                    autolistItem.IsEnabled = numberingOn;
                }
                RibbonMenuItem detectSpaceItem = m_ribbonMtextNumberMenu.Items[7] as RibbonMenuItem;
                if (detectSpaceItem != null) {
                    detectSpaceItem.ImageSource = MtextNet.isDetectSpaceEnabled() ? m_imageDot : null;
                    detectSpaceItem.IsEnabled = numberingOn;
                }
                // With 9 items the bound is 9 - 3 = 6, so indices 1 to 5 are cleared and enabled
                // according to numberingOn. This must run before the checked index below is
                // dotted, or that dot would be wiped.
                for (int i = 1; i < m_ribbonMtextNumberMenu.Items.Count - 3; i++) {
                    RibbonMenuItem item = m_ribbonMtextNumberMenu.Items[i] as RibbonMenuItem;
                    if (item != null) {
                        item.ImageSource = null;
                        item.IsEnabled = numberingOn;
                    }
                }
                // A closed numbering state marks item 1. Otherwise a type is dotted only when
                // isNumberUnless is false, and if it is true, none of items 1 to 5 is marked.
                if (MtextNet.isNumberingClosed()) {
                    RibbonMenuItem closedItem = m_ribbonMtextNumberMenu.Items[1] as RibbonMenuItem;
                    if (closedItem != null) {
                        closedItem.ImageSource = m_imageDot;
                    }
                } else if (!MtextNet.isNumberUnless()) {
                    int numberType = MtextNet.getNumberType();
                    int checkedIndex = -1;
                    // Several number types share one entry. For example, type 5 marks item 3 and
                    // type 0 marks item 4. A type outside 0 to 8 leaves checkedIndex at -1, and
                    // nothing is marked.
                    switch (numberType) {
                    case 0:
                        checkedIndex = 4;
                        break;
                    case 1:
                    case 2:
                        checkedIndex = 2;
                        break;
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        checkedIndex = 3;
                        break;
                    case 7:
                    case 8:
                        checkedIndex = 5;
                        break;
                    }
                    if (checkedIndex > 0) {
                        RibbonMenuItem typeItem = m_ribbonMtextNumberMenu.Items[checkedIndex] as RibbonMenuItem;
                        if (typeItem != null) {
                            typeItem.ImageSource = m_imageDot;
                        }
                    }
                }
                m_ribbonMtextNumberMenu.IsEnabled = MtextNet.isSimpleMtext();
            }
            if (m_ribbonMtextColumnarMenu != null && m_ribbonMtextColumnarMenu.Items.Count == 4) {
                RibbonMenuItem columnTitle = m_ribbonMtextColumnarMenu.Items[0] as RibbonMenuItem;
                if (columnTitle != null) {
                    columnTitle.Visibility = Visibility.Collapsed;
                }
                int columnCount = m_ribbonMtextColumnarMenu.Items.Count;
                int columnType = MtextNet.getColumnType();
                // The index counts back from the end of the menu. With 4 items, column type 0
                // selects item 3 and type 2 selects item 1, so the menu lists the types in reverse
                // order.
                RibbonMenuItem columnItem = m_ribbonMtextColumnarMenu.Items[columnCount - columnType - 1] as RibbonMenuItem;
                UpdateSplitButtonCurrentValue(m_ribbonMtextColumnarMenu, columnItem);
                m_ribbonMtextColumnarMenu.Label = (string)columnItem.Header;
                if (columnItem.ImageSource != null) {
                    m_ribbonMtextColumnarMenu.LargeImageSource = columnItem.ImageSource;
                }
                m_ribbonMtextColumnarMenu.IsEnabled = !MtextNet.IsForbitColumn();
            }
            if (m_ribbonMtextFormatPasteMenu != null && m_ribbonMtextFormatPasteMenu.Items.Count == 5) {
                RibbonMenuItem pasteTitle = m_ribbonMtextFormatPasteMenu.Items[0] as RibbonMenuItem;
                if (pasteTitle != null) {
                    pasteTitle.Visibility = Visibility.Collapsed;
                }
            }
            // This dropdown only needs its enabled state, which follows whether text is selected;
            // its items are left untouched.
            if (m_ribbonMtextDeleteAllFormatDropDown != null && m_ribbonMtextDeleteAllFormatDropDown.Items.Count == 3) {
                m_ribbonMtextDeleteAllFormatDropDown.IsEnabled = MtextNet.IsSelected();
            }
            if (m_ribbonMtextSymbolMenu != null && m_ribbonMtextSymbolMenu.Items.Count == 23) {
                RibbonMenuItem symbolTitle = m_ribbonMtextSymbolMenu.Items[0] as RibbonMenuItem;
                if (symbolTitle != null) {
                    symbolTitle.Visibility = Visibility.Collapsed;
                }
            }
            // Items 1 to 5 of the editor menu each show a dot when the matching display option is
            // on. Item 6 is not changed here.
            if (m_ribbonMtextEditorDropDown != null && m_ribbonMtextEditorDropDown.Items.Count == 7) {
                RibbonMenuItem editorTitle = m_ribbonMtextEditorDropDown.Items[0] as RibbonMenuItem;
                if (editorTitle != null) {
                    editorTitle.Visibility = Visibility.Collapsed;
                }
                RibbonMenuItem wysiwygItem = m_ribbonMtextEditorDropDown.Items[1] as RibbonMenuItem;
                if (wysiwygItem != null) {
                    wysiwygItem.ImageSource = MtextNet.isShowWYSIWYG() ? m_imageDot : null;
                }
                RibbonMenuItem toolbarItem = m_ribbonMtextEditorDropDown.Items[2] as RibbonMenuItem;
                if (toolbarItem != null) {
                    toolbarItem.ImageSource = MtextNet.isShowToolbar() ? m_imageDot : null;
                }
                RibbonMenuItem optionItem = m_ribbonMtextEditorDropDown.Items[3] as RibbonMenuItem;
                if (optionItem != null) {
                    optionItem.ImageSource = MtextNet.isShowOption() ? m_imageDot : null;
                    // The options entry can be used only while the toolbar is shown, whatever its
                    // own dot state.
                    optionItem.IsEnabled = MtextNet.isShowToolbar();
                }
                RibbonMenuItem mtextWaiItem = m_ribbonMtextEditorDropDown.Items[4] as RibbonMenuItem;
                if (mtextWaiItem != null) {
                    mtextWaiItem.ImageSource = MtextNet.isShowMtextWAI() ? m_imageDot : null;
                }
                RibbonMenuItem exitWaiItem = m_ribbonMtextEditorDropDown.Items[5] as RibbonMenuItem;
                if (exitWaiItem != null) {
                    exitWaiItem.ImageSource = MtextNet.isShowExitWAI() ? m_imageDot : null;
                }
            }
        }
        /// <summary>
        /// Sets only the enabled state of the plain multiline-text tab buttons. No checked state or
        /// label is changed here.
        /// </summary>
        private void UpdateMtextTabButton() {
            if (m_ribbonMtextMergeParagraphButton != null) {
                // Merging paragraphs requires both a selection and more than one paragraph; either
                // one alone leaves the button disabled.
                m_ribbonMtextMergeParagraphButton.IsEnabled = MtextNet.getIsMultipleParagraphs() && MtextNet.IsSelected();
            }
            if (m_ribbonMtextRestartNumberingButton != null) {
                m_ribbonMtextRestartNumberingButton.IsEnabled = MtextNet.isNumberingEnabled();
            }
            if (m_ribbonMtextContinueNumberingButton != null) {
                m_ribbonMtextContinueNumberingButton.IsEnabled = MtextNet.isNumberingEnabled();
            }
            if (m_ribbonMtextInsertColumnBreakButton != null) {
                // A column type of 0 disables the column-break button; any other type enables it.
                m_ribbonMtextInsertColumnBreakButton.IsEnabled = MtextNet.getColumnType() != 0;
            }
            if (m_ribbonMtextUndoTextButton != null) {
                m_ribbonMtextUndoTextButton.IsEnabled = MtextNet.canUndo();
            }
            if (m_ribbonMtextRedoTextButton != null) {
                m_ribbonMtextRedoTextButton.IsEnabled = MtextNet.canRedo();
            }
            if (m_ribbonMtextCutTextButton != null) {
                m_ribbonMtextCutTextButton.IsEnabled = MtextNet.IsSelected();
            }
            if (m_ribbonMtextCopyTextButton != null) {
                m_ribbonMtextCopyTextButton.IsEnabled = MtextNet.IsSelected();
            }
            if (m_ribbonMtextBackgroundMaskButton != null) {
                m_ribbonMtextBackgroundMaskButton.IsEnabled = MtextNet.isNotDimOrTableType();
            }
            if (m_ribbonMtextDecreaseIndentButton != null) {
                m_ribbonMtextDecreaseIndentButton.IsEnabled = MtextNet.isSimpleMtext();
            }
            if (m_ribbonMtextIncreaseIndentButton != null) {
                m_ribbonMtextIncreaseIndentButton.IsEnabled = MtextNet.isSimpleMtext();
            }
        }
        /// <summary>
        /// Sets the checked and enabled states of the multiline-text toggle buttons. A flag ending
        /// in Unless is combined with several of the states; when that flag is set, the toggle is
        /// shown unchecked.
        /// </summary>
        private void UpdateMtextTabToggleButton() {
            if (m_ribbonMtextAnnotativeToggle != null) {
                m_ribbonMtextAnnotativeToggle.IsChecked = MtextNet.isAnnotative() && MtextNet.isSimpleMtext();
                m_ribbonMtextAnnotativeToggle.IsEnabled = MtextNet.isSimpleMtext();
            }
            if (m_ribbonMtextBoldToggle != null) {
                m_ribbonMtextBoldToggle.IsChecked = MtextNet.isBold() && !MtextNet.isFontBoldUnless();
                // Enabled is reset to true on every call because a previous call may have disabled
                // the toggle. The block below then overrides both states when the font does not
                // allow bold.
                m_ribbonMtextBoldToggle.IsEnabled = true;
                // When isFontUnless is set or the current font is an SHX font, bold is forced off
                // and disabled, whatever isBold reported.
                if (MtextNet.isFontUnless() || MtextNet.isFontOfSHX(MtextNet.getFontName())) {
                    m_ribbonMtextBoldToggle.IsChecked = false;
                    m_ribbonMtextBoldToggle.IsEnabled = false;
                }
            }
            if (m_ribbonMtextItalicToggle != null) {
                m_ribbonMtextItalicToggle.IsChecked = MtextNet.isItalic() && !MtextNet.isFontItalicUnless();
                m_ribbonMtextItalicToggle.IsEnabled = true;
                // The same font check as for bold also disables italic, with the override applied
                // after the normal state.
                if (MtextNet.isFontUnless() || MtextNet.isFontOfSHX(MtextNet.getFontName())) {
                    m_ribbonMtextItalicToggle.IsChecked = false;
                    m_ribbonMtextItalicToggle.IsEnabled = false;
                }
            }
            if (m_ribbonMtextStackingToggle != null) {
                // The stacking toggle is enabled when the selection can be stacked or unstacked.
                m_ribbonMtextStackingToggle.IsEnabled = MtextNet.IsCanStack() || MtextNet.IsCanUnStack();
                // With neither subscript nor superscript active, the checked state depends on the
                // selection. It is cleared when the text can be stacked and set when it can be
                // unstacked. When neither holds and superscript or subscript is not possible
                // either, the previous checked state is kept.
                if (!MtextNet.isSubscript() && !MtextNet.isSuperscript()) {
                    if (MtextNet.IsSelected()) {
                        if (MtextNet.IsCanStack()) {
                            m_ribbonMtextStackingToggle.IsChecked = false;
                        } else if (MtextNet.IsCanUnStack()) {
                            m_ribbonMtextStackingToggle.IsChecked = true;
                        } else if (MtextNet.canSuperscriptOrSubscript()) {
                            m_ribbonMtextStackingToggle.IsChecked = false;
                        }
                    } else {
                        m_ribbonMtextStackingToggle.IsChecked = false;
                    }
                } else {
                    // This branch is reached only when subscript or superscript is active, so the
                    // expression is always true here.
                    m_ribbonMtextStackingToggle.IsChecked = MtextNet.isSubscript() || MtextNet.isSuperscript();
                }
            }
            if (m_ribbonMtextOverlineToggle != null) {
                m_ribbonMtextOverlineToggle.IsChecked = MtextNet.isOverlined() && !MtextNet.isOverlinedUnless();
            }
            if (m_ribbonMtextUnderlineToggle != null) {
                m_ribbonMtextUnderlineToggle.IsChecked = MtextNet.isUnderlined() && !MtextNet.isUnderlinedUnless();
            }
            if (m_ribbonMtextStrikethroughToggle != null) {
                m_ribbonMtextStrikethroughToggle.IsChecked = MtextNet.isStrikeThough() && !MtextNet.isStrikeThroughUnless();
            }
            if (m_ribbonMtextSuperscriptToggle != null) {
                m_ribbonMtextSuperscriptToggle.IsEnabled = MtextNet.canSuperscriptOrSubscript();
                m_ribbonMtextSuperscriptToggle.IsChecked = MtextNet.isSuperscript();
            }
            if (m_ribbonMtextSubscriptToggle != null) {
                m_ribbonMtextSubscriptToggle.IsEnabled = MtextNet.canSuperscriptOrSubscript();
                m_ribbonMtextSubscriptToggle.IsChecked = MtextNet.isSubscript();
            }
            if (m_ribbonMtextAlignLeftToggle != null) {
                // Align types 1 to 5 map to the left, center, right, justify and distribute
                // toggles. For example, getAlignType returning 3 checks only the right toggle. All
                // five stay unchecked while isParagraphIndentUnless is true.
                m_ribbonMtextAlignLeftToggle.IsChecked = 1 == MtextNet.getAlignType() && !MtextNet.isParagraphIndentUnless();
                m_ribbonMtextAlignLeftToggle.IsEnabled = MtextNet.isSimpleMtext();
            }
            if (m_ribbonMtextAlignCenterToggle != null) {
                m_ribbonMtextAlignCenterToggle.IsChecked = 2 == MtextNet.getAlignType() && !MtextNet.isParagraphIndentUnless();
                m_ribbonMtextAlignCenterToggle.IsEnabled = MtextNet.isSimpleMtext();
            }
            if (m_ribbonMtextAlignRightToggle != null) {
                m_ribbonMtextAlignRightToggle.IsChecked = 3 == MtextNet.getAlignType() && !MtextNet.isParagraphIndentUnless();
                m_ribbonMtextAlignRightToggle.IsEnabled = MtextNet.isSimpleMtext();
            }
            if (m_ribbonMtextAlignJustifyToggle != null) {
                m_ribbonMtextAlignJustifyToggle.IsChecked = 4 == MtextNet.getAlignType() && !MtextNet.isParagraphIndentUnless();
                m_ribbonMtextAlignJustifyToggle.IsEnabled = MtextNet.isSimpleMtext();
            }
            if (m_ribbonMtextAlignDistributeToggle != null) {
                m_ribbonMtextAlignDistributeToggle.IsChecked = 5 == MtextNet.getAlignType() && !MtextNet.isParagraphIndentUnless();
                m_ribbonMtextAlignDistributeToggle.IsEnabled = MtextNet.isSimpleMtext();
            }
            if (m_ribbonMtextFormatBrushToggle != null) {
                m_ribbonMtextFormatBrushToggle.IsChecked = MtextNet.isMatching();
            }
            if (m_ribbonMtextSpellExamineToggle != null) {
                m_ribbonMtextSpellExamineToggle.IsChecked = MtextNet.GetSpellingCheckOn();
            }
            if (m_ribbonMtextAutoCapsToggle != null) {
                m_ribbonMtextAutoCapsToggle.IsChecked = MtextNet.getAutoCaps();
            }
            if (m_ribbonMtextRulerToggle != null) {
                // The ruler shows as checked only for simple multiline text. For any other text it
                // is both unchecked and disabled, even if the ruler is on.
                m_ribbonMtextRulerToggle.IsChecked = MtextNet.getRulerStatus() && MtextNet.isSimpleMtext();
                m_ribbonMtextRulerToggle.IsEnabled = MtextNet.isSimpleMtext();
            }
        }
        /// <summary>
        /// Reads the HideRibbonCollapsedBtn system variable to decide whether the collapse button
        /// is shown.
        /// </summary>
        public static System.Windows.Visibility getCollapsedBtnVisible() {
            object value = ZwRibbonSupport.ZwDocNet.GetSysVar("HideRibbonCollapsedBtn");
            int show;
            // A missing variable counts as 1 and shows the button. Any nonzero value also shows
            // it, and only 0 collapses it. Convert.ToInt16 throws for values it cannot convert or
            // that lie outside the Int16 range.
            if (value == null) {
                show = 1;
            } else {
                show = System.Convert.ToInt16(value);
            }
            if (show != 0) {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }
        /// <summary>
        /// Refreshes the section tab controls, but only while the contextual tab is one of the two
        /// section-selected tab types; any other or empty type returns without changes.
        /// </summary>
        public void UpdateSectionTabElement() {
            string tabType = GetContextualTabType();
            if (string.IsNullOrEmpty(tabType)) {
                return;
            }
            if ("AcSectionSelected" != tabType && "ZwSectionSelected" != tabType) {
                return;
            }
            if (m_ribbonSectionLiveToggleButton != null) {
                // Live sectioning can be toggled only when exactly one section is selected. The
                // checked state shows whether a section is already live.
                m_ribbonSectionLiveToggleButton.IsEnabled = SectionNet.IsOnlyOneSectionInSelection();
                m_ribbonSectionLiveToggleButton.IsChecked = SectionNet.HasSectionLived();
            }
            if (m_ribbonSectionTypeDropDown != null) {
                int count = m_ribbonSectionTypeDropDown.Items.Count;
                if (4 == count) {
                    int index = 0;
                    int sectionType = SectionNet.GetSectionType();
                    // Section types map to menu positions out of order: 1 to 0, 2 to 2, 3 to 1, 4
                    // to 3. Any other type keeps the default index 0.
                    switch (sectionType) {
                    case 1:
                        index = 0;
                        break;
                    case 2:
                        index = 2;
                        break;
                    case 3:
                        index = 1;
                        break;
                    case 4:
                        index = 3;
                        break;
                    }
                    RibbonMenuItem item = m_ribbonSectionTypeDropDown.Items[index] as RibbonMenuItem;
                    UpdateSplitButtonCurrentValue(m_ribbonSectionTypeDropDown, item);
                    // The small image is updated only when the item has an ImageSource. It prefers
                    // the item's own small image and falls back to its regular image.
                    if (item.ImageSource != null) {
                        m_ribbonSectionTypeDropDown.SmallImageSource = item.SmallImageSource != null ? item.SmallImageSource : item.ImageSource;
                    }
                    m_ribbonSectionTypeDropDown.Label = (string)item.Header;
                }
            }
        }
    }
}
