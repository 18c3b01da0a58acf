// Stand-in for the host: namespaces of the host's assemblies that the ribbon controls only
// import. Another assembly sees a namespace only through a type in it, so each holds an
// internal marker and nothing else.
namespace EvnoTec.ZaldeLix.DatabaseServices { internal static class NamespaceMarker { } }
namespace EvnoTec.ZaldeLix.EditorInput { internal static class NamespaceMarker { } }
namespace EvnoTec.ZaldeLix.Colors { internal static class NamespaceMarker { } }
namespace EvnoTec.ZaldeLix.Geometry { internal static class NamespaceMarker { } }
namespace EvnoTec.ZaldeLix.Interop.Common { internal static class NamespaceMarker { } }
namespace ZwDatabaseMgd { internal static class NamespaceMarker { } }
namespace ZcRibbonObjectModel { internal static class NamespaceMarker { } }
namespace ZcRibbonObjectModel.DataBind { internal static class NamespaceMarker { } }
namespace ZcRibbonObjectModel.ValueConvert { internal static class NamespaceMarker { } }
namespace CuiRibbon { internal static class NamespaceMarker { } }
