// Stand-in for Google Play Games (GooglePlayGames, .BasicApi, .BasicApi.SavedGame) and Unity's Social API:
// not Google's plug-in, no server. Signed out unless PLAY_GAMES_SIGNED_IN=1 is set or a test signs in;
// sign-in answers at the end of the frame, as Google's answers later; ReportScore and ShowLeaderboardUI log;
// saved games are files under persistentDataPath/savedgames, and a slot never committed reads as empty.
using System;
using System.IO;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string userName { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active = PlayGamesPlatform.Instance;
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        public static bool signedIn;
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        bool authenticatedUser;

        internal static void Reset()
        {
            signedIn = Environment.GetEnvironmentVariable("PLAY_GAMES_SIGNED_IN") == "1";
            Instance.authenticatedUser = false;
            UnityEngine.Social.Active = Instance;
        }

        /// <summary>
        /// The configuration is ignored in this stub; Google's plug-in keeps it for the client it
        /// creates.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }

        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return authenticatedUser; } }
        /// <summary>
        /// The name given is the machine's user name, not a Play Games player name.
        /// </summary>
        public string userName { get { return authenticatedUser ? Environment.UserName : ""; } }
        public ISavedGameClient SavedGame { get; } = new SavedGameFiles();

        public void Authenticate(Action<bool> callback)
        {
            UnityEngine.Engine.later.Add(() => { authenticatedUser = signedIn; callback(authenticatedUser); });
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            UnityEngine.Debug.Log("ReportScore: " + score + " to " + board);
            // The callback runs at once with the sign-in state. Nothing is sent anywhere.
            callback(authenticatedUser);
        }

        public void ShowLeaderboardUI(string leaderboardId) { UnityEngine.Debug.Log("ShowLeaderboardUI: " + leaderboardId); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        public string description;
        public TimeSpan playedTime;

        public class Builder
        {
            SavedGameMetadataUpdate update;
            public Builder WithUpdatedDescription(string description) { update.description = description; return this; }
            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime) { update.playedTime = newPlayedTime; return this; }
            public SavedGameMetadataUpdate Build() { return update; }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
    }

    // each saved game is a file; opening a slot makes it, so one never committed reads as empty
    class SavedGameFiles : ISavedGameClient
    {
        class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }
        }

        static string PathOf(ISavedGameMetadata meta)
        {
            string folder = Path.Combine(UnityEngine.Application.persistentDataPath, "savedgames");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, meta.Filename);
        }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            // Answers within the call, with no network round trip, unlike Google's asynchronous
            // reply.
            if (!PlayGamesPlatform.Instance.authenticated) callback(SavedGameRequestStatus.AuthenticationError, null);
            else callback(SavedGameRequestStatus.Success, new Metadata { Filename = filename });
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            File.WriteAllBytes(PathOf(metadata), updatedBinaryData);
            UnityEngine.Debug.Log("Saved game committed: " + metadata.Filename);
            callback(SavedGameRequestStatus.Success, metadata);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            string path = PathOf(metadata);
            completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
        }
    }
}
