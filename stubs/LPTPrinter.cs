// Protector stand-in: the half of RenteRa.LPTPrinter that the protected build held, the instance hook
// its constructor calls. The protector is not part of these sources; the hook does nothing.
namespace RenteRa
{
    public partial class LPTPrinter
    {
        private static void InitializeInstance(object instance) { }
    }
}
