/*
 * Saves and loads the game's system and dino data as one UTF-8 JSON blob in a Google Play Games
 * saved-game file, either under a fixed name through DataSaveLoad or through the platform's
 * picker. Each request runs as a chain of asynchronous callbacks: open the file, then commit or
 * read the bytes, then report a CallbackState to the caller's delegate. The direction and the
 * caller's delegate sit in static fields, so a request started before an earlier one finishes
 * replaces the delegate and the earlier outcome goes to the newer one. Loaded values are copied
 * field by field into newly built GameData objects and then saved locally.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System.Text;
 
public class GPGSCloud : MonoBehaviour 
{
    [System.Serializable]
    public class DataContainer  
    {
        [SerializeField]
        public SystemData sys;
        [SerializeField]
        public DinoData dino;

        /// <summary>
        /// Reads the current SystemData and DinoData from the GameData singleton, so a container
        /// built in DataSave carries the state at that moment.
        /// </summary>
        public DataContainer()  {     
            sys     = Singleton<GameData>.singleton.SystemData;        
            dino    = Singleton<GameData>.singleton.DinoData;            
        }
    }  


    /// <summary>
    /// NotSign means the player is not signed in, DataOpenFail covers open errors and every caught
    /// exception, and FileEmpty means the read returned zero bytes.
    /// </summary>
    public enum CallbackState   {   DataOpenFail, SaveSuccess, LoadSuccess, LoadFail, SaveFail, FileEmpty  , NotSign}
    public enum DataState       {   Save, Load  }

    /// <summary>
    /// Set before the open call and read in the open callback to choose between commit and read;
    /// both the named path and the picker path share it.
    /// </summary>
    static private DataState dataState;
    static private Action<CallbackState> cloudCallback;
    static private string SaveFileName = "dinobattlearena_SaveFile";
          
    /// <summary>
    /// A load with no listener: if the cloud file holds data, local data is overwritten and saved,
    /// and the outcome reaches no one.
    /// </summary>
    static public void CheckDataEmpty()  {  DataSaveLoad(DataState.Load, null);  }

    static public void DataSaveLoad(DataState _dataState, Action<CallbackState> _callback)  { try {
        // A null argument becomes an empty delegate, so every later step can invoke the callback
        // without a null check.
        cloudCallback = _callback ?? delegate { };

        if(GameService.GetSign) { // 로그인 된 상황이면

            // Set only when signed in, so a refused request leaves the previous direction in
            // place.
            dataState = _dataState;
            // Reads the fixed file straight from the network, and UseUnmerged settles conflicts
            // without merging; OnSavedGameOpened gets the result.
            PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(SaveFileName, DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseUnmerged, OnSavedGameOpened);

        } else  cloudCallback(CallbackState.NotSign);

    } catch {  cloudCallback(CallbackState.DataOpenFail);  print("__1__"); }}    
    static void OnSavedGameOpened(SavedGameRequestStatus _status, ISavedGameMetadata _game) {
        
        Debug.Log("OnSavedGameOpened : " + _status);
        
        switch (_status)
		{
			case SavedGameRequestStatus.Success:
				switch(dataState)
                {
                    case DataState.Save:    
                        // An update built with nothing set commits the bytes while leaving
                        // description, cover image and played time as they are.
                        SavedGameMetadataUpdate update = new SavedGameMetadataUpdate.Builder().Build();
                        DataSave(_game, update);                                  
                        break;

                    case DataState.Load:
                        DataLoad(_game);
                        break;
                }
			break;

			case SavedGameRequestStatus.BadInputError:
			case SavedGameRequestStatus.AuthenticationError:
			case SavedGameRequestStatus.InternalError:
			case SavedGameRequestStatus.TimeoutError:                
                cloudCallback(CallbackState.DataOpenFail);   print("__2__");
			break;
		}
    }


    /// <summary>
    /// Shows the platform picker for one slot; picking the new-save entry saves, picking an
    /// existing slot loads it. Its outcome reaches no callback.
    /// </summary>
    static public void CloudUIShow() {  try {
        // The picker has no caller to answer, so an earlier request's callback hears nothing of it.
        cloudCallback = delegate { };
        uint maxNumToDisplay = 1;
        // Both flags are true and fill the third and fourth parameters of ShowSelectSavedGameUI,
        // which enable the create-new entry and the delete option.
        bool allowDelete = true;
        bool allowReadOnly = true;

        if(GameService.GetSign) { // 로그인 된 상황이면
            ISavedGameClient client = PlayGamesPlatform.Instance.SavedGame;
            client.ShowSelectSavedGameUI("dinobattlearena Google Cloud", maxNumToDisplay, allowDelete, allowReadOnly, OnSavedGameSelected);

        } else   cloudCallback(CallbackState.NotSign);

    } catch {   cloudCallback(CallbackState.DataOpenFail);   print("__3__"); }}
    static void OnSavedGameSelected(SelectUIStatus _status, ISavedGameMetadata _game) { try {
        // A closed picker hands no metadata, so there is no file name to read.
        string fileName = _game?.Filename;       

        Debug.Log("OnSavedGameSelected : " + _status);

        switch (_status)
        {
            case SelectUIStatus.SavedGameSelected:
                // For example, choosing the create-new entry gives an empty name, so dataState
                // becomes Save and the file opened is dinobattlearena_SaveFile.
                if(fileName == null || fileName.Length == 0) {
                    dataState = DataState.Save;
                    fileName = SaveFileName;

                } else       dataState = DataState.Load;
                
                PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(fileName, DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseUnmerged, GameOpened);  
            break;
            
            // Closing the picker ends the chain with no callback and no file opened.
            case SelectUIStatus.UserClosedUI :      break;

            case SelectUIStatus.BadInputError:
			case SelectUIStatus.AuthenticationError:
			case SelectUIStatus.TimeoutError:
			case SelectUIStatus.InternalError:
                cloudCallback(CallbackState.DataOpenFail);   print("__4__");
			break;
        }

    } catch {   cloudCallback(CallbackState.DataOpenFail);   print("__5__"); }}
    /// <summary>
    /// Picker-path counterpart of OnSavedGameOpened; it differs only in attaching a PNG cover image
    /// to a save.
    /// </summary>
    static void GameOpened(SavedGameRequestStatus _status, ISavedGameMetadata _game) { try {
		Debug.Log("GameOpened : " + _status);
		
        switch (_status)
		{
			case SavedGameRequestStatus.Success:
				switch(dataState)
                {
                    case DataState.Save:    
                        // Resources.Load returns null when the asset is absent, and the exception
                        // from EncodeToPNG then lands in the catch as DataOpenFail.
                        Texture2D source = Resources.Load<Texture2D>("GPGS/Cover");
                        SavedGameMetadataUpdate update = new SavedGameMetadataUpdate.Builder().WithUpdatedPngCoverImage(source.EncodeToPNG()).Build();
                        DataSave(_game, update);                                  
                        break;

                    case DataState.Load:
                        DataLoad(_game);
                        break;
                }
			break;

			case SavedGameRequestStatus.BadInputError:
			case SavedGameRequestStatus.AuthenticationError:
			case SavedGameRequestStatus.InternalError:
			case SavedGameRequestStatus.TimeoutError:
                cloudCallback(CallbackState.DataOpenFail);   print("__6__");
			break;
		}
    } catch {   cloudCallback(CallbackState.DataOpenFail);   print("__7__"); }}

    /// <summary>
    /// GameData.Save runs before the container is built, then the JSON bytes are committed and
    /// GameDataSave reports the status; an exception here reports DataOpenFail, not SaveFail.
    /// </summary>
    static void DataSave(ISavedGameMetadata game, SavedGameMetadataUpdate update) {  try {
        Singleton<GameData>.singleton.Save();
        DataContainer data = new DataContainer();
        byte[] bytes = ToBytes(data);
        PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, update, bytes, GameDataSave);
    } catch {   cloudCallback(CallbackState.DataOpenFail);   print("__8__"); }}    
    static void DataLoad(ISavedGameMetadata game) { 
        PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, GameDataLoad);
    }

    /// <summary>
    /// Maps the commit status to SaveSuccess or to SaveFail for the four listed errors.
    /// </summary>
    static void GameDataSave(SavedGameRequestStatus _status, ISavedGameMetadata game) { try {
		Debug.Log("GameDataSave : " + _status);
        
        switch (_status)
		{
			case SavedGameRequestStatus.Success:
                cloudCallback(CallbackState.SaveSuccess);
			break;

			case SavedGameRequestStatus.BadInputError:
			case SavedGameRequestStatus.AuthenticationError:
			case SavedGameRequestStatus.InternalError:
			case SavedGameRequestStatus.TimeoutError:
                cloudCallback(CallbackState.SaveFail);
			break;
		}

    } catch {   cloudCallback(CallbackState.DataOpenFail);   print("__9__"); }}
    static void GameDataLoad(SavedGameRequestStatus _status, byte[] _data) {  try {
        Debug.Log("GameDataLoad : " + _status);
        
        switch (_status)
		{
			case SavedGameRequestStatus.Success:
                
                // A file that opens but holds no bytes reports FileEmpty and leaves local data
                // untouched.
                if(_data.Length != 0) { 
                    DataContainer data = FromBytes(_data);

                    // A new SystemData is built and only these four fields are copied, so any
                    // other field keeps the new object's defaults.
                    Singleton<GameData>.singleton.SystemData = new SystemData();
                    Singleton<GameData>.singleton.SystemData.playerIndex    = data.sys.playerIndex;
                    Singleton<GameData>.singleton.SystemData.enemyIndex     = data.sys.enemyIndex;
                    Singleton<GameData>.singleton.SystemData.DinoCoin       = data.sys.DinoCoin;
                    Singleton<GameData>.singleton.SystemData.RewardTime     = data.sys.RewardTime;

                    // The new DinoData supplies the known keys: a cloud entry whose key exists
                    // locally gets its five progress fields copied, and an entry for an unknown
                    // key is skipped.
                    Singleton<GameData>.singleton.DinoData = new DinoData();                    
                    foreach (KeyValuePair<int, DinoData.Dino> pair in data.dino.data) {            
                        if(Singleton<GameData>.singleton.DinoData.data.ContainsKey(pair.Key)) {
                            Singleton<GameData>.singleton.DinoData.data[pair.Key].currentAttack     = pair.Value.currentAttack;
                            Singleton<GameData>.singleton.DinoData.data[pair.Key].currentSmash      = pair.Value.currentSmash;
                            Singleton<GameData>.singleton.DinoData.data[pair.Key].currentDefence    = pair.Value.currentDefence;
                            Singleton<GameData>.singleton.DinoData.data[pair.Key].currentSkin       = pair.Value.currentSkin;                            
                            Singleton<GameData>.singleton.DinoData.data[pair.Key].unlock            = pair.Value.unlock;
                        }
                    }

                    // Local data is saved before success is reported, so a listener sees the
                    // loaded state already persisted.
                    Singleton<GameData>.singleton.Save();
                    cloudCallback(CallbackState.LoadSuccess);

                } else  {   cloudCallback(CallbackState.FileEmpty);   }
			break;

			case SavedGameRequestStatus.BadInputError:
			case SavedGameRequestStatus.AuthenticationError:
			case SavedGameRequestStatus.InternalError:
			case SavedGameRequestStatus.TimeoutError:
                cloudCallback(CallbackState.LoadFail);
			break;
		}

    } catch {   cloudCallback(CallbackState.DataOpenFail);   print("__10__"); }}

    /// <summary>
    /// ToBytes and FromBytes are a JsonUtility and UTF-8 round trip; text that is not valid JSON
    /// makes FromJson throw, which GameDataLoad reports as DataOpenFail.
    /// </summary>
    static private byte[]           ToBytes(DataContainer _gameData)    {   return Encoding.UTF8.GetBytes(JsonUtility.ToJson(_gameData));   }
    static private DataContainer     FromBytes(byte[] _bytes)            {   return       JsonUtility.FromJson<DataContainer>(Encoding.UTF8.GetString(_bytes));   }
}
