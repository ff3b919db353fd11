// Stand-in for the protector's runtime: the start-up and helper hooks that the protected build
// called into. The protector itself is not part of these sources; each hook here does nothing.
using System;

namespace BootstrapHelpers
{
    internal static class Bootstrapper
    {
        internal static void kLjw4iIsCLsZtxc4lksN0j() { }
    }
}

namespace Bootstrap
{
    internal static class StaticInitializer
    {
        internal static void InitializeStartup() { }
    }
}

namespace Bootstrap2
{
    internal static class StartupHelper
    {
        internal static void LoadTheme() { }
    }
}

namespace NativeInteropNamespace
{
    internal static class Instance
    {
        internal static void SS7629FzmmK2i() { }
    }
}

namespace TypeResolverHost
{
    internal static class TypeHandleResolver
    {
        internal static RuntimeTypeHandle GetTypeHandle(int token) { return default(RuntimeTypeHandle); }
    }
}

namespace samV7RF01Ae81Hxwkn
{
    internal static class B8cu2fegRtDGvRpe95
    {
        internal static void sK5Y53Dz510tr() { }
    }
}

namespace jXUKLmC38hul9VGSO7
{
    internal static class eHpkrwR6IA3naopY51
    {
        internal static RuntimeTypeHandle GpLY53xd47i3N(int token) { return default(RuntimeTypeHandle); }
    }
}
