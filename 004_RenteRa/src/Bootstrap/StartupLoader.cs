/*
 * The type initializer calls Initialize, so BootstrapHelpers.Bootstrapper.Run executes when
 * StartupLoader is first used; calling Initialize directly runs it again.
 */
using System.Runtime.CompilerServices;
using LogFileHelper;

namespace Bootstrap
{
    internal static class StartupLoader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static StartupLoader()
        {
            Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
            BootstrapHelpers.Bootstrapper.Run();
        }
    }
}
