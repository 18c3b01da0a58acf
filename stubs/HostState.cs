// Stand-in for the host CAD application's side of the ribbon: the host window's elements,
// the native bridge that sizes the host frame, and the state of the host's text editor,
// hatch, section and point cloud. The host (here the example) sets the state; the ribbon
// reads it.
using System;
using System.Globalization;
using System.Windows.Controls;

namespace ZwHelperClassesCS
{
    public static class ZwUCHelp
    {
        public static Grid m_pGridRibbonMenu;
        public static DockPanel m_pWindowCaptionDockPanel;
        public static Border m_pBorderRibbonAppMainIconEx;
        public static Border m_pBorderRibbonAppMainIconIn;
        public static Grid m_pGridRibbonTemplate;
        public static Grid m_pGridRibbonApplicationMenu;
    }
}

namespace CppInteropWrapper
{
    public class InteropWrapper
    {
        /// <summary>
        /// The last code sent, as the host frame sizes its ribbon bar by it.
        /// </summary>
        public static int m_nRibbonMinimizeCode;

        public void SetRibbonMinimize(int code)
        {
            m_nRibbonMinimizeCode = code;
        }
    }
}

namespace ZwRibbonSupport
{
    public static class ZwDocNet
    {
        public static object GetSysVar(string name)
        {
            return EvnoTec.ZaldeLix.ApplicationServices.Application.GetSystemVariable(name);
        }
    }

    public static class ZwPointCloudExNet
    {
        public enum PointCloudBoundary
        {
            fittingBoundary,
            frameBoundary,
            noneBoundary
        }
    }
}

namespace ZwRibbonControls
{
    /// <summary>
    /// The text editor's current state.
    /// </summary>
    public static class MtextNet
    {
        public static bool m_bSelected, m_bSimpleMtext, m_bNotDimOrTableType, m_bMultipleParagraphs, m_bCanUndo, m_bCanRedo;
        public static bool m_bUseLineSpacing, m_bNumberingEnabled, m_bAutolistEnabled, m_bDetectSpaceEnabled, m_bNumberingClosed, m_bNumberUnless;
        public static bool m_bForbitColumn, m_bShowWYSIWYG, m_bShowToolbar, m_bShowOption, m_bShowMtextWAI, m_bShowExitWAI;
        public static bool m_bAnnotative, m_bBold, m_bFontBoldUnless, m_bItalic, m_bFontItalicUnless, m_bFontUnless;
        public static bool m_bCanStack, m_bCanUnStack, m_bSubscript, m_bSuperscript, m_bCanSuperscriptOrSubscript;
        public static bool m_bOverlined, m_bOverlinedUnless, m_bUnderlined, m_bUnderlinedUnless, m_bStrikeThough, m_bStrikeThroughUnless;
        public static bool m_bParagraphIndentUnless, m_bMatching, m_bSpellingCheckOn, m_bAutoCaps, m_bRulerStatus, m_bTextSizeUnless;
        public static int m_nAttachmentType, m_nNumberType, m_nColumnType, m_nAlignType;
        public static double m_dLineSpacing, m_dTextSize;
        public static string m_strFontName = string.Empty;
        public static int textSizeIndex;

        public static bool IsSelected() { return m_bSelected; }
        public static bool isSimpleMtext() { return m_bSimpleMtext; }
        public static bool isNotDimOrTableType() { return m_bNotDimOrTableType; }
        public static bool getIsMultipleParagraphs() { return m_bMultipleParagraphs; }
        public static bool canUndo() { return m_bCanUndo; }
        public static bool canRedo() { return m_bCanRedo; }
        public static bool isUseLineSpacing() { return m_bUseLineSpacing; }
        public static double getCurrentLineSpacing() { return m_dLineSpacing; }
        public static int getCurrentAttachmentType() { return m_nAttachmentType; }
        public static bool isNumberingEnabled() { return m_bNumberingEnabled; }
        public static bool isAutolistEnabled() { return m_bAutolistEnabled; }
        public static bool isDetectSpaceEnabled() { return m_bDetectSpaceEnabled; }
        public static bool isNumberingClosed() { return m_bNumberingClosed; }
        public static bool isNumberUnless() { return m_bNumberUnless; }
        public static int getNumberType() { return m_nNumberType; }
        public static int getColumnType() { return m_nColumnType; }
        public static bool IsForbitColumn() { return m_bForbitColumn; }
        public static bool isShowWYSIWYG() { return m_bShowWYSIWYG; }
        public static bool isShowToolbar() { return m_bShowToolbar; }
        public static bool isShowOption() { return m_bShowOption; }
        public static bool isShowMtextWAI() { return m_bShowMtextWAI; }
        public static bool isShowExitWAI() { return m_bShowExitWAI; }
        public static bool isAnnotative() { return m_bAnnotative; }
        public static bool isBold() { return m_bBold; }
        public static bool isFontBoldUnless() { return m_bFontBoldUnless; }
        public static bool isItalic() { return m_bItalic; }
        public static bool isFontItalicUnless() { return m_bFontItalicUnless; }
        public static bool isFontUnless() { return m_bFontUnless; }
        public static string getFontName() { return m_strFontName; }
        public static bool IsCanStack() { return m_bCanStack; }
        public static bool IsCanUnStack() { return m_bCanUnStack; }
        public static bool isSubscript() { return m_bSubscript; }
        public static bool isSuperscript() { return m_bSuperscript; }
        public static bool canSuperscriptOrSubscript() { return m_bCanSuperscriptOrSubscript; }
        public static bool isOverlined() { return m_bOverlined; }
        public static bool isOverlinedUnless() { return m_bOverlinedUnless; }
        public static bool isUnderlined() { return m_bUnderlined; }
        public static bool isUnderlinedUnless() { return m_bUnderlinedUnless; }
        public static bool isStrikeThough() { return m_bStrikeThough; }
        public static bool isStrikeThroughUnless() { return m_bStrikeThroughUnless; }
        public static int getAlignType() { return m_nAlignType; }
        public static bool isParagraphIndentUnless() { return m_bParagraphIndentUnless; }
        public static bool isMatching() { return m_bMatching; }
        public static bool GetSpellingCheckOn() { return m_bSpellingCheckOn; }
        public static bool getAutoCaps() { return m_bAutoCaps; }
        public static bool getRulerStatus() { return m_bRulerStatus; }
        public static bool isTextSizeUnless() { return m_bTextSizeUnless; }
        public static double textSize() { return m_dTextSize; }
        public static void setTextSize(double dSize) { m_dTextSize = dSize; }

        public static bool isFontOfSHX(string fontName)
        {
            return fontName != null && fontName.EndsWith(".shx", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Up to four decimals, with "." as the separator: 2.5 gives "2.5".
        /// </summary>
        public static string getStringWithPrecision(double dValue)
        {
            return dValue.ToString("0.####", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The selected hatch as the host holds it. The ribbon reads it only as recalculated by
    /// calcHatchInfo, which runs once the info is marked dirty.
    /// </summary>
    public static class HatchNet
    {
        public static bool m_bHatchCanSeparate, m_bHatchAssociative;
        public static int m_nHatchType;
        public static bool isDirty;
        private static bool m_bCanSeparate, m_bAssociative;
        private static int m_nType;

        public static void calcHatchInfo()
        {
            if (!isDirty)
                return;
            m_bCanSeparate = m_bHatchCanSeparate;
            m_bAssociative = m_bHatchAssociative;
            m_nType = m_nHatchType;
            isDirty = false;
        }

        public static bool canSeparate() { return m_bCanSeparate; }
        public static bool isAssociative() { return m_bAssociative; }
        public static int getHatchType() { return m_nType; }
    }

    /// <summary>
    /// The selected section's state.
    /// </summary>
    public static class SectionNet
    {
        public static bool m_bOnlyOneSectionInSelection, m_bSectionLived;
        public static int m_nSectionType;

        public static bool IsOnlyOneSectionInSelection() { return m_bOnlyOneSectionInSelection; }
        public static bool HasSectionLived() { return m_bSectionLived; }
        public static int GetSectionType() { return m_nSectionType; }
    }

    /// <summary>
    /// The selected point cloud's state.
    /// </summary>
    public static class PointCloudExNet
    {
        public static bool m_bCurrentCrop, m_bCroppingInvert, m_bCropShow, m_bPerspectiveMode;
        public static int m_nStylizationType, m_nCanStylizationType;
        public static ZwRibbonSupport.ZwPointCloudExNet.PointCloudBoundary m_boundary;

        public static bool findCurrentCrop() { return m_bCurrentCrop; }
        public static int getStylizationType() { return m_nStylizationType; }
        public static int getCanStylizationType() { return m_nCanStylizationType; }
        public static ZwRibbonSupport.ZwPointCloudExNet.PointCloudBoundary getPointCloudBoundary() { return m_boundary; }
        public static bool getCroppingInvert() { return m_bCroppingInvert; }
        public static bool getCropShow() { return m_bCropShow; }
        public static bool IsCurrentInPerspectiveMode() { return m_bPerspectiveMode; }
    }
}
