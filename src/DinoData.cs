/*
 * Serializable save record of per-dinosaur progress, keyed by dinosaur number. The dictionary type
 * derives from DictionarySerialization so it can be serialized. The constructor seeds a fixed key
 * set with numbers 1 to 3 unlocked. Reset keeps the keys but clears each entry's counters and
 * unlock record, then unlocks the first three entries it enumerates.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public sealed class DinoData
{
    [SerializeField]
    public dictionary data;

    /// <summary>
    /// The keys have gaps (6, 10, 20 and others are absent), so callers must look up by number
    /// rather than loop over a range. Adding an existing key again would throw.
    /// </summary>
    public DinoData()
    {
        data = new dictionary();
        data.Add(1, new Dino(true));
        data.Add(2, new Dino(true));
        data.Add(3, new Dino(true));

        data.Add(4, new Dino(false));
        data.Add(5, new Dino(false));
        data.Add(7, new Dino(false));
        data.Add(8, new Dino(false));
        data.Add(9, new Dino(false));
        data.Add(11, new Dino(false));
        data.Add(12, new Dino(false));
        data.Add(13, new Dino(false));
        data.Add(14, new Dino(false));
        data.Add(15, new Dino(false));
        data.Add(16, new Dino(false));
        data.Add(17, new Dino(false));
        data.Add(18, new Dino(false));
        data.Add(19, new Dino(false));
        data.Add(21, new Dino(false));
        data.Add(31, new Dino(false));
        data.Add(46, new Dino(false));
        data.Add(60, new Dino(false));
        data.Add(61, new Dino(false));
        data.Add(62, new Dino(false));
        data.Add(63, new Dino(false));
        data.Add(64, new Dino(false));
        data.Add(65, new Dino(false));
        data.Add(66, new Dino(false));
    }

    public void Reset()
    {
        int dinoUnlock = 0;

        foreach (KeyValuePair<int, Dino> pair in data)
        {
            pair.Value.currentAttack = 0;
            pair.Value.currentSmash = 0;
            pair.Value.currentDefence = 0;
            pair.Value.currentSkin = 0;
            // A fresh Unlock brings back the defaults from its initializers, including dino =
            // false, before the first three entries are unlocked again.
            pair.Value.unlock = new Dino.Unlock();

            if (dinoUnlock < 3)
            {
                dinoUnlock++;
                pair.Value.unlock.dino = true;
            }
        }
    }

    [Serializable]
    public class Dino
    {
        public int currentAttack;
        public int currentSmash;
        public int currentDefence;
        public int currentSkin;
        /// <summary>
        /// Each Dino gets its own Unlock from this initializer. The initializer runs before the
        /// constructor body sets unlock.dino.
        /// </summary>
        public Unlock unlock = new Unlock();

        public Dino(bool _unlock = false)
        {
            unlock.dino = _unlock;
        }

        /// <summary>
        /// These defaults are what Reset restores. There are four skin flags, matching skinNum 0 to
        /// 3 in Dino.SetSkin, and only slot 0 (no skin) starts unlocked. motion holds four rows of
        /// seven flags, and row 0 starts with entries 0, 3 and 5 set.
        /// </summary>
        [Serializable]      // Unlock = state
        public class Unlock
        {
            // dino
            public bool dino;
            public bool story;

            // skin
            public List<bool> skin = new List<bool>() { true, false, false, false };

            // attack === 0 , smash === 1
            public List<DoubleList.BoolList> motion = new List<DoubleList.BoolList>() {
                new DoubleList.BoolList() { true, false, false, true, false, true, false }, new DoubleList.BoolList() { false, false, false, false, false, false, false },
                new DoubleList.BoolList() { false, false, false, false, false, false, false }, new DoubleList.BoolList() { false, false, false, false, false, false, false },
            };
        }
    }

    [Serializable]      // Dictionary
    public class dictionary : DictionarySerialization<int, Dino> { }
}
