/*
 * Reports total playing time as the stored TimeSpan, which starts at zero, plus the wall-clock
 * time since the constructor recorded loadedTime.
 */
using System;
using UnityEngine;

[Serializable]
public class GPGSSaveData {
    [SerializeField]
    private TimeSpan playingTime;
    [SerializeField]
    private DateTime loadedTime;

    public GPGSSaveData() {
        this.playingTime = new TimeSpan ();
        this.loadedTime = DateTime.Now;
    }
    public TimeSpan totalPlayingTime {
        get { 
            var elapsed = DateTime.Now.Subtract(loadedTime);         
			return this.playingTime.Add (elapsed);
        }
    }
}
