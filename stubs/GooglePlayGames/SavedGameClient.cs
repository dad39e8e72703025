// Stand-in for Google Play Games saved games (GooglePlayGames.BasicApi.SavedGame): each slot is a file in Application.persistentDataPath + "/SavedGames/".
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Only UseUnmerged is declared in this stub, while the real enum also offers strategies
        /// such as UseLongestPlaytime and UseOriginal.
        /// </summary>
        UseUnmerged,
    }

    public enum SavedGameRequestStatus
    {
        Success,
        TimeoutError,
        InternalError,
        AuthenticationError,
        BadInputError,
    }

    public enum SelectUIStatus
    {
        SavedGameSelected,
        UserClosedUI,
        InternalError,
        TimeoutError,
        AuthenticationError,
        BadInputError,
    }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        public class Builder
        {
            // This stand-in keeps only the data bytes, not the cover.
            public Builder WithUpdatedPngCoverImage(byte[] newPngCoverImage)
            {
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate();
            }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI,
            Action<SelectUIStatus, ISavedGameMetadata> callback);
    }

    internal class SavedGameMetadata : ISavedGameMetadata
    {
        public string Filename { get; }

        public SavedGameMetadata(string filename)
        {
            Filename = filename;
        }
    }

    // One machine holds one cloud, so there is never a conflict to resolve; callbacks run at once.
    internal class LocalSavedGameClient : ISavedGameClient
    {
        private readonly PlayGamesPlatform platform;

        public LocalSavedGameClient(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        private static string Folder { get { return Application.persistentDataPath + "/SavedGames/"; } }

        private bool SignedIn { get { return platform.localUser.authenticated; } }

        /// <summary>
        /// The source argument is ignored here, and the slot is only named, not read: the real
        /// client reads from the network or its cache as source asks.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!SignedIn) callback(SavedGameRequestStatus.AuthenticationError, null);
            else if (string.IsNullOrEmpty(filename)) callback(SavedGameRequestStatus.BadInputError, null);
            else callback(SavedGameRequestStatus.Success, new SavedGameMetadata(filename));
        }

        /// <summary>
        /// This stub ignores updateForMetadata and accepts any metadata, while the real client
        /// applies the update's changes and refuses metadata that was not opened.
        /// </summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!SignedIn)
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(Folder + metadata.Filename, updatedBinaryData);
            callback(SavedGameRequestStatus.Success, metadata);
        }

        // A slot that was never written reads back zero bytes.
        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (!SignedIn)
            {
                completedCallback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            string path = Folder + metadata.Filename;
            completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
        }

        // Nobody is there to pick, so the first written slot (by name) is picked; with none, the picker
        // is closed and no slot is given.
        public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI,
            Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            if (!SignedIn)
            {
                callback(SelectUIStatus.AuthenticationError, null);
                return;
            }
            string[] files = Directory.Exists(Folder) ? Directory.GetFiles(Folder) : new string[0];
            Array.Sort(files, StringComparer.Ordinal);
            if (files.Length == 0 || maxDisplayedSavedGames == 0) callback(SelectUIStatus.UserClosedUI, null);
            else callback(SelectUIStatus.SavedGameSelected, new SavedGameMetadata(Path.GetFileName(files[0])));
        }
    }
}
