/*
 * Provides one shared Unity component per type. The static singleton getter looks up existing T
 * objects in the loaded scenes, or creates a GameObject carrying a new T. It keeps the first one,
 * destroys the extra components, and marks the holder DontDestroyOnLoad unless T is SingletonAuto.
 * AutoCreateInheritanceSubclass does the same work eagerly, by reflection, for each concrete
 * ISingleton class except SingletonAuto. When the instance handed out runs OnDestroy, the getter
 * returns null from then on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour, ISingleton where T : Component
{
    /// <summary>
    /// 最初にSingletonを使用するときに1回だけメソッドを呼ぶ
    /// </summary>
    private static bool onlyOnce = true;
    /// <summary>
    /// Compared with the number of objects found: more than one keeps the first and destroys the
    /// rest, exactly one keeps it alive across loads, and none creates a new holder.
    /// </summary>
    private const int onlyOne = 1;
    
    public void AutoCreateInheritanceSubclass()
    {
        // Static fields of a generic class exist once per closed type, so instances of two
        // different subclasses each run this scan once.
        if (onlyOnce)
        {
            onlyOnce = false;
            // The match is by interface assignability, so any non-abstract class implementing
            // ISingleton is included, whether or not it derives from Singleton.
            IEnumerable<System.Type> singletonTypes =
                System.AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(s => s.GetTypes())
                .Where(p => typeof(ISingleton).IsAssignableFrom(p))
                .Where(p => p != typeof(SingletonAuto))
                .Where(p => p.IsClass && !p.IsAbstract);

            foreach (System.Type loadClassType in singletonTypes)
            {
                Object[] targetObject = GameObject.FindObjectsOfType(loadClassType);

                if (targetObject.Length > onlyOne)
                {
                    for (int i = 1; i < targetObject.Length; i++)
                    {
                        // Only the extra components are destroyed; their GameObjects stay in the
                        // scene.
                        GameObject.Destroy(targetObject[i]);
                    }
                }
                else if (targetObject.Length == onlyOne)
                {
                    GameObject.DontDestroyOnLoad(targetObject[0]);
                }
                else
                {
                    // The holder is named "Singleton_" plus the type's full name, e.g.
                    // Singleton_Util for a type outside any namespace.
                    GameObject dontDestroyOnLoadObject = new GameObject("Singleton_" + loadClassType.ToString());
                    dontDestroyOnLoadObject.AddComponent(loadClassType);
                    GameObject.DontDestroyOnLoad(dontDestroyOnLoadObject);
                }
            }
        }
    }


static object _lock = new object();
    /// <summary>
    /// Holds every T found by the last lookup; only index 0 is handed out, and later entries have
    /// already been passed to Destroy.
    /// </summary>
    private static List<T> _singleton = new List<T>();
    public static T singleton {
		get
        {
            // Once the instance handed out has run OnDestroy, the getter returns null for the rest
            // of the run.
            if (applicationIsQuitting)
            {
                return null;
            }

            // A lookup happens only while the list is empty; once it is filled, every later call
            // returns the cached first entry without searching again.
            if(_singleton.Count == 0)
            {
                lock(_lock)
                {
                    _singleton = new List<T>(FindObjectsOfType<T>());

                    if(_singleton.Count == 0)
                    {
                        GameObject crtObject = new GameObject(typeof(T).ToString());
                        _singleton.Add(crtObject.AddComponent<T>());
                        if(typeof(T) != typeof(SingletonAuto))
                        {
                            DontDestroyOnLoad(crtObject);
                        }
                    }
                    else
                    {
                        if (_singleton.Count > 1)
                        {
                            Debug.LogError("Multiple Singleton Instances [num:" + _singleton.Count + "] : " + _singleton[1].ToString());
                            for (int i = 1; i < _singleton.Count; i++)
                            {
                                // This removes the duplicate component, not its GameObject, and
                                // the entry stays in the list.
                                Destroy(_singleton[i]);
                            }
                        }
                        // SingletonAuto instances are not marked, so they unload together with
                        // their scene.
                        if (typeof(T) != typeof(SingletonAuto))
                        {
                            DontDestroyOnLoad(_singleton[0].gameObject);
                        }
                    }
                }
            }

            return _singleton[0];

        }
	}

    /// <summary>
    /// 破棄したオブジェクトに再アクセスできないようにする
    /// </summary>
    public virtual void OnDestroy()
    {
        // クイットと同時にアクセスしない
        // Only the instance handed out counts; a destroyed duplicate leaves access open.
        if (_singleton.Count > 0 && _singleton[0] == this)
            applicationIsQuitting = true;
    }

    /// <summary>
    /// アプリ終了時にシングルトンへアクセスしない
    /// </summary>
    static bool applicationIsQuitting = false;
}
