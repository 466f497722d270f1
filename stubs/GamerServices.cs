// Stand-in for XNA 3.1's Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in, presence and Marketplace),
// which MonoGame does not have and which is a sign-in and billing service that is not rebuilt here.
// Only the members the game calls: nobody is signed in, the game is the trial (unpaid), and the
// Marketplace and sign-in screens have no service behind them, so they show nothing.
namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        // XNA's own switch for trying the trial; only a test's own call may turn it off.
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }
    }

    public enum GamerPresenceMode
    {
        AtMenus,
        ConfiguringSettings,
        DifficultyEasy,
        DifficultyExtreme,
        DifficultyHard,
        DifficultyMedium,
        FoundSecret,
        GameOver,
        LookingAtLeaderboard,
        SinglePlayer,
        TutorialMode,
        WatchingCredits,
    }

    public class GamerPresence
    {
        public GamerPresenceMode PresenceMode { get; set; }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; internal set; }
    }

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public string Gamertag { get; internal set; }

        public bool IsDisposed { get; internal set; }
    }

    public class SignedInGamer : Gamer
    {
        public GamerPresence Presence { get; } = new GamerPresence();

        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    // No profile can sign in here: every player's slot is empty.
    public class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }
}
