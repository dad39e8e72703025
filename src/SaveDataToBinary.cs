using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public sealed class DataIO
{
    /// <summary>
    /// Save and load both read this flag. A file written under one setting fails to load under the
    /// other and resets to defaults.
    /// </summary>
    bool isAES = true;

    /// <summary>
    /// Writes one file per type. OpenOrCreate does not truncate, so bytes past a shorter new
    /// payload stay in the file. Loading reads only the first serialized string.
    /// </summary>
    public void SaveData<T>(T data)
    {
        //set the File Stream.
        FileStream file = new FileStream(GetPath<T>(), FileMode.OpenOrCreate, FileAccess.ReadWrite);
        try
        {
            //Save Data as JSON
            FileSave(file, JsonUtility.ToJson(data));
        }
        catch (Exception)
        {
        }
        finally
        {
            //close the stream.
            file.Close();
        }
    }

    /// <summary>
    /// Any read, decrypt or parse failure replaces data with new T() and writes that back, so a
    /// corrupt save resets instead of throwing.
    /// </summary>
    public void LoadData<T>(ref T data) where T : new()
    {
        FileStream file = new FileStream(GetPath<T>(), FileMode.OpenOrCreate, FileAccess.ReadWrite);
        try
        {
            if (File.Exists(GetPath<T>()))
            {
                // An empty file, such as one OpenOrCreate has just made, is seeded with defaults.
                if (file != null && file.Length > 0)
                {
                    FileLoad(file, ref data);
                }
                else
                {
                    //반납된 file이 없을 때
                    //Data Start With Default Value
                    data = new T();
                    FileSave(file, JsonUtility.ToJson(data));
                }
            }
            else
            {
                data = new T();
                FileSave(file, JsonUtility.ToJson(data));
            }
        }
        catch (Exception)
        {
            //건드리면 안될 내부 오류, 밖으로 던지지 않는다.
            data = new T();
            // The corrupt bytes go, so the defaults are written from the start.
            file.SetLength(0);
            FileSave(file, JsonUtility.ToJson(data));
        }
        finally
        {
            file.Close();
        }
    }

    private string GetPath<T>()
    {
        // e.g. SystemData is stored as <persistentDataPath>/SystemData.dat.
        return Application.persistentDataPath + "/" + typeof(T).ToString() + ".dat";
    }

    /// <summary>
    /// Save the file as Binary
    /// </summary>
    private void FileSave(FileStream saveFile, string json)
    {
        //set the Binary File Format.
        BinaryFormatter bf = new BinaryFormatter();
        if(isAES)
        {
            bf.Serialize(saveFile, AES.encryptAES256(json));
        }
        else
        {
            bf.Serialize(saveFile, json);
        }
    }

    /// <summary>
    /// Load the file as Binary
    /// </summary>
    private void FileLoad<T>(FileStream file, ref T data)
    {
        //set the Binary File Format.
        BinaryFormatter bf = new BinaryFormatter();
        // Only a lone string is expected. Any record that needs type binding throws, and LoadData
        // handles that as a reset.
        bf.Binder = new StringOnlyBinder();

        if(isAES)
        {
            data = JsonUtility.FromJson<T>(AES.decryptAES256((string)bf.Deserialize(file)));
        }
        else
        {
            data = JsonUtility.FromJson<T>((string)bf.Deserialize(file));
        }
    }

    /// <summary>
    /// Save files only hold a string, so no other type may be bound.
    /// </summary>
    private sealed class StringOnlyBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}

[Serializable]
public sealed class DataToBinary
{
    // Kept as ticks: the JSON serializer skips TimeSpan and DateTime fields.
    [SerializeField]
    long playingTime;

    [SerializeField]
    long loadedTime;
    

    public DataToBinary()
    {
        playingTime = new TimeSpan().Ticks;
        loadedTime = DateTime.Now.Ticks;
    }

    public TimeSpan totalPlayingTime
    {
        get
        {
            // Stored playing time plus time since loadedTime. With 2 h stored and a load 30 min
            // ago, the result is 2 h 30 min.
            TimeSpan elapsed = DateTime.Now.Subtract(new DateTime(loadedTime));
            return new TimeSpan(playingTime).Add(elapsed);
        }
    }

    public byte[] ToBytes()
    {
        // FromBytes expects exactly these UTF-8 JSON bytes.
        return Encoding.UTF8.GetBytes(JsonUtility.ToJson(this));
    }

    public static DataToBinary FromBytes(byte[] _bytes)
    {
        return JsonUtility.FromJson<DataToBinary>(Encoding.UTF8.GetString(_bytes));
    }
}
