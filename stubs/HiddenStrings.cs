// Stand-in for the protector's hidden string table.
// The original build kept its texts encrypted and looked them up by number at run time; that table is
// not part of these sources. Every lookup name the code calls forwards to HiddenStrings.Lookup, which
// answers a placeholder: "S" + id for a numbered entry, the entry's own name for a named one.
// It never returns the hidden text.
namespace Stand.In
{
    internal static class HiddenStrings
    {
        internal static string Lookup(int id)
        {
            return "S" + id;
        }
    }
}

/// <summary>Lookups of 002 (StringResources.ResourceLookup) and 003 (Localization.StringResources) in one class.</summary>
internal static class StringResources
{
    internal static string GetString(int id) { return Stand.In.HiddenStrings.Lookup(id); }

    internal static string GetMessage(int id) { return Stand.In.HiddenStrings.Lookup(id); }

    internal static class ResourceLookup
    {
        internal static string GetString(int id) { return Stand.In.HiddenStrings.Lookup(id); }
    }
}

namespace Localization
{
}

namespace ResourceHost
{
    internal static class StringResources
    {
        internal static string GetMessage(int id) { return Stand.In.HiddenStrings.Lookup(id); }
    }
}

namespace LocalizedText
{
    internal static class ResourceLookup
    {
        internal static string GetString(int id) { return Stand.In.HiddenStrings.Lookup(id); }
    }
}

internal static class MessageTextLookup
{
    internal static string GetString(int id) { return Stand.In.HiddenStrings.Lookup(id); }
}

namespace ResourceLookup
{
    internal static class ResourceLookup
    {
        internal static string GetString(int id) { return Stand.In.HiddenStrings.Lookup(id); }
    }
}

namespace OskKeyboardProtector
{
    internal static class StringTable
    {
        internal static string GetString(int id) { return Stand.In.HiddenStrings.Lookup(id); }
    }
}

namespace Lantatra.TMessages
{
    /// <summary>The named message table: each entry answers its own name.</summary>
    internal static class Str
    {
        internal static string SN0 { get { return "SN0"; } }
        internal static string SN52 { get { return "SN52"; } }
        internal static string SN1006 { get { return "SN1006"; } }
        internal static string SN5000 { get { return "SN5000"; } }
    }
}
