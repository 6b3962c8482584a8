// Stand-in for the Google Play services types that the interface files in src/Com name. Empty
// types, only so that those files compile: nothing in the project calls them.
namespace Com.Google.Android.Gms.Common.Api {

    public class Status {
    }

    public interface PendingResult<R> {
    }

    public class GoogleApiClient {
    }
}

namespace Com.Google.Android.Gms.Games.Stats {

    public class Stats_LoadPlayerStatsResultObject {
    }
}
