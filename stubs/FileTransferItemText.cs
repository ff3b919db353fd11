// Protector stand-in: the half of FileTransferText.FileTransferItemText that held the protector's
// per-instance hook. The protector is not part of these sources; the hook does nothing.
namespace FileTransferText
{
    internal partial class FileTransferItemText
    {
        private static void InitializeInstance(object instance) { }
    }
}
