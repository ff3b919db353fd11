// Protector stand-in: the start-up hooks that the protected build called from ConfigInfo's
// constructors. The protector is not part of these sources; each hook here does nothing.
namespace GlobalParams
{
    public partial class ConfigInfo
    {
        static void InitializeRemote() { }

        static void InitMemberReadInfo() { }

        static void InitConfig(ConfigInfo config) { }
    }
}
