// Stand-in for the host CAD application: its system variables, its workspace, the block
// editor's visibility parameter and the focus of its drawing view. The host (here the
// example) sets the state; the ribbon reads it.
using System.Collections.Generic;
using System.Windows.Input;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public static class Application
    {
        private static readonly Dictionary<string, object> m_sysVars = new Dictionary<string, object>();

        /// <summary>
        /// Null for a variable never set, else the value exactly as the host set it.
        /// </summary>
        public static object GetSystemVariable(string name)
        {
            object value;
            return m_sysVars.TryGetValue(name, out value) ? value : null;
        }

        public static void SetSystemVariable(string name, object value)
        {
            m_sysVars[name] = value;
        }
    }

    public class VisibilityStateInfo
    {
        public bool m_bHasVisibilityParameter;
        public List<string> m_listStates = new List<string>();
        public int m_nCurrentState;
    }

    public static class Utilities
    {
        public static bool m_bRibbonWorkspace;
        public static VisibilityStateInfo m_BEditorVisibilityData = new VisibilityStateInfo();

        public static bool IsRibbonWorkspace()
        {
            return m_bRibbonWorkspace;
        }

        public static VisibilityStateInfo GetBEditorVisibilityData()
        {
            return m_BEditorVisibilityData;
        }
    }
}

namespace EvnoTec.ZaldeLix.Internal
{
    public static class Utils
    {
        /// <summary>
        /// There is no drawing view here, so keyboard focus just leaves the ribbon.
        /// </summary>
        public static void SetFocusToDwgView()
        {
            Keyboard.ClearFocus();
        }
    }
}
