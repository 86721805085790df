// Stand-in for the OCR engine, written from the project's callers: FRMENGINELib and
// AxFINEREADERVISUALCOMPONENTSLib are named only in using directives (014 ResultsViewModel,
// ZoneConfigurationViewModel; 030 uctIndex.Designer), nothing of them is used. A namespace
// exists only with a type in it, hence one internal type each.
namespace FRMENGINELib
{
    internal static class NamespacePlaceholder { }
}

namespace AxFINEREADERVISUALCOMPONENTSLib
{
    internal static class NamespacePlaceholder { }
}
