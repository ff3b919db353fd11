// Stand-in for the protector's runtime: the start-up and helper hooks that the protected build
// called into. The protector itself is not part of these sources; each hook here does nothing.
using System;

namespace BootstrapHelpers
{
    internal static class Bootstrapper
    {
        internal static void Run() { }
    }
}

namespace Bootstrap
{
    internal static class StaticInitializer
    {
        internal static void InitializeStartup() { }
    }
}

namespace Bootstrap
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
        internal static void EnsureRuntimeReady() { }
    }
}

namespace TypeResolverHost
{
    internal static class TypeHandleResolver
    {
        internal static RuntimeTypeHandle GetTypeHandle(int token) { return default(RuntimeTypeHandle); }
    }
}

namespace OskKeyboardProtector
{
    internal static class Runtime
    {
        internal static void Initialize() { }
    }
}

namespace OskKeyboardProtector
{
    internal static class TypeHandleResolver
    {
        internal static RuntimeTypeHandle ResolveTypeHandle(int token) { return default(RuntimeTypeHandle); }
    }
}
