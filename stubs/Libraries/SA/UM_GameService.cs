// Stand-in for Stan's Assets' cross-platform game services sign-in (SA.CrossPlatform.GameServices;
// the package and the platforms' game services can't be had here): signing in always succeeds.
using System;
using SA.Foundation.Templates;

namespace SA.CrossPlatform.GameServices
{
    public static class UM_GameService
    {
        public static readonly UM_iSignInClient SignInClient = new UM_SignInClient();
    }

    public interface UM_iSignInClient
    {
        UM_PlayerInfo PlayerInfo { get; }

        /// <summary>Signs the player in and answers through callback.</summary>
        void SingIn(Action<SA_Result> callback);
    }

    public enum UM_PlayerState
    {
        SignedOut,
        SignedIn
    }

    public class UM_PlayerInfo
    {
        public UM_PlayerState State { get; internal set; }
    }

    internal class UM_SignInClient : UM_iSignInClient
    {
        public UM_PlayerInfo PlayerInfo { get; private set; }

        public UM_SignInClient()
        {
            PlayerInfo = new UM_PlayerInfo();
        }

        public void SingIn(Action<SA_Result> callback)
        {
            PlayerInfo.State = UM_PlayerState.SignedIn;
            callback(new SA_Result(true));
        }
    }
}
