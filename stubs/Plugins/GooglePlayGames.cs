// Stand-in for the Google Play Games plug-in: the types and namespaces its vendored interface files name (types only, nothing calls them).
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        Success
    }

    public enum ResponseStatus
    {
        Success
    }

    public class PlayerStats
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}

namespace GooglePlayGames.Native
{
    internal class NativePlaceholder
    {
    }
}

namespace GooglePlayGames.Native.Cwrapper
{
    internal class CwrapperPlaceholder
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    internal abstract class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.OurUtils
{
    internal class OurUtilsPlaceholder
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public interface PendingResult<R>
    {
    }

    public interface GoogleApiClient
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
