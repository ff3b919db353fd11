/*
 * Supplies the caption strings for a file-transfer item through the CCWin IFileTransfersItemText
 * interface. Each property fetches its text by numeric id from the shared string resource store on
 * every read, with nothing cached. The static constructor runs startup initialization before any
 * instance exists, and each constructor loads the theme before its per-instance setup.
 */
namespace FileTransferText
{
    internal partial class FileTransferItemText : CCWin.SkinControl.IFileTransfersItemText
    {
        public string Save
        {
            get
            {
                return (string)LookupValue(6472);
            }
        }
        public string SaveTo
        {
            get
            {
                return (string)LookupValue(6480);
            }
        }
        public string RefuseReceive
        {
            get
            {
                return (string)LookupValue(6496);
            }
        }
        public string CancelTransfers
        {
            get
            {
                return (string)LookupValue(3558);
            }
        }
        public FileTransferItemText()
        {
            InitializeResources();
            InitializeInstance(this);
        }
        static FileTransferItemText()
        {
            InitializeStatics();
        }
        /// <summary>
        /// Every text property goes through this lookup and casts the result to string, so a
        /// non-string value would throw InvalidCastException there.
        /// </summary>
        internal static object LookupValue(int id)
        {
            return ResourceHost.StringResources.GetMessage(id);
        }
        internal static void InitializeResources()
        {
            Bootstrap.StartupHelper.LoadTheme();
        }
        internal static bool IsSupported()
        {
            return true;
        }
        internal static bool IsRestricted()
        {
            return false;
        }
        internal static void InitializeStatics()
        {
            Bootstrap.StaticInitializer.InitializeStartup();
        }
    }
}
