// Protector stand-in: the half of DesignTimeExtensions.CustomControlDesigner that held the
// protector's per-instance hook. The protector is not part of these sources; the hook does nothing.
namespace DesignTimeExtensions
{
    internal partial class CustomControlDesigner
    {
        private static void InitializeDesigner(object instance) { }
    }
}
