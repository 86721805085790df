// Stand-in for the document-portal client library, written from the project's callers.
// Namespaces that the callers name in using directives but take nothing from
// (008 DmsManager, 008 FrmMappingPortal, 029 DmsHelper, 029 DRADEZA.dll.cs). A namespace only
// exists in an assembly through a type, so each one holds an internal marker and nothing else.
namespace OpenBeeApi.WSRestV2Request.Actions { internal static class NamespaceMarker { } }
namespace OpenBeeApi.WSRestV2Response.Actions { internal static class NamespaceMarker { } }
namespace OpenBeeApi.WSRestV2Request.Search { internal static class NamespaceMarker { } }
namespace OpenBeeApi.WSRestV2Response.Search { internal static class NamespaceMarker { } }
namespace OpenBeeApi.WSRestV2Response.Sessions { internal static class NamespaceMarker { } }
namespace OpenBeeApi.WSRestV3Request.Browse { internal static class NamespaceMarker { } }
namespace OpenBeeApi.WSRestV3Response.Browse { internal static class NamespaceMarker { } }
namespace OpenBeeApi.WSRestV3Response.Search { internal static class NamespaceMarker { } }
namespace OpenBeeApi.WSRestV3Request.Filing { internal static class NamespaceMarker { } }
namespace OpenBeePortal { internal static class NamespaceMarker { } }
namespace AlfrescoOB { internal static class NamespaceMarker { } }
