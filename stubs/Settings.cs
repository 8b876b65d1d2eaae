// Stand-in for other platform modules' settings types, which the settings module registers by
// name; no member of them is used here, so they are empty.
namespace Briraria.Platform.Settings.Abstractions
{
    public class SmbCfg
    {
    }

    public class EnabledExperimentalFeaturesCfg
    {
    }

    public class UseSmb
    {
    }
}

namespace Briraria.Platform.Settings.ClassifClean
{
    public class ClassifCleanCfg
    {
    }
}

namespace Briraria.Platform.Settings.ProtocolExport
{
    public class ProtocolExportCfg
    {
    }
}

namespace Briraria.Platform.Settings.UserProtocolClean
{
    public class ProtocolCleanCfg
    {
    }
}
