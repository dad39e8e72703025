using UnityEngine;

/// <summary>
/// The player's save data. It is read from disk when this wakes and written back on Save, on
/// pause and on quit, one encrypted file per type.
/// </summary>
public sealed class GameData : Singleton<GameData>
{
	private SystemData systemData;
	private DinoData dinoData;
	private DataIO dataIO = new DataIO();

	/// <summary>
	/// Settable, so GPGSCloud can replace the data with what it loaded from the cloud.
	/// </summary>
	public SystemData SystemData
	{
		get { return systemData; }
		set { systemData = value; }
	}

	public DinoData DinoData
	{
		get { return dinoData; }
		set { dinoData = value; }
	}

	private void Awake()
	{
		// A missing or corrupt file loads as defaults.
		dataIO.LoadData(ref systemData);
		dataIO.LoadData(ref dinoData);
	}

	public void Save()
	{
		dataIO.SaveData(systemData);
		dataIO.SaveData(dinoData);
	}

	/// <summary>
	/// A phone may kill a paused app without OnApplicationQuit, so progress is saved on pause too.
	/// </summary>
	private void OnApplicationPause(bool _pause)
	{
		if (_pause)
		{
			Save();
		}
	}

	private void OnApplicationQuit()
	{
		Save();
	}
}
