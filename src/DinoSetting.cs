/*
 * Builds, in a static constructor, a lookup from an int key to a Dino record. Each record holds a
 * consecutive index, a Group, four per-part flags and the Atk5 flag. Callers read
 * DinoSetting.setting directly. Nothing shown changes it after the constructor, though the field
 * and the records are public and writable.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class DinoSetting
{
    /// <summary>
    /// Keys are not contiguous (6, 10, 20 and others are skipped), so look up with TryGetValue or
    /// ContainsKey rather than looping from 1 to Count. For example, key 7 yields index 5.
    /// </summary>
    public static Dictionary<int, Dino> setting;

    /// <summary>
    /// Runs before the first access to any static member of DinoSetting. Add throws on a repeated
    /// key, which would make the type initializer fail and leave the whole class unusable, so each
    /// new row needs a key not already present.
    /// </summary>
    static DinoSetting()
    {
        Dictionary<int, Dino> _setting = new Dictionary<int, Dino>();

        //                                                                                                                                   Index,                 Group,              1Head,  2Body,  3Foot,  4Weapon      use Atk5 skill

        _setting.Add(  1, new Dino(0,               Group.StormDragon,             new List<bool>() { true,  true,  true,  true },           true     ));  //프라이리그레일
        _setting.Add(  2, new Dino(1,               Group.StormDragon,             new List<bool>() { true,  true,  true,  true },           true     )); //체인치히드라
        _setting.Add(  3, new Dino(2,               Group.PteranLab,               new List<bool>() { true,  true,  true,  true },           true     )); //프테라
        _setting.Add(  4, new Dino(3,               Group.HolyDino,                new List<bool>() { true,  true,  true,  true },           true     )); //크로노트도
        _setting.Add(  5, new Dino(4,               Group.MachineCorps,            new List<bool>() { true,  true,  true,  true },           true     )); //클로나크
        _setting.Add(  7, new Dino(5,               Group.BlackUnion,              new List<bool>() { true,  true,  true,  true },           true     )); //보레이우스
        _setting.Add(  8, new Dino(6,               Group.HolyDino,                new List<bool>() { true,  true,  true,  true },           true     )); //오펜샤크
        _setting.Add(  9, new Dino(7,               Group.StormDragon,             new List<bool>() { true,  true,  true,  true },           true     )); //파라사요
        _setting.Add( 11, new Dino(8,               Group.StormDragon,             new List<bool>() { true,  true,  true,  true },           true     )); //프릴로
        _setting.Add( 12, new Dino(9,               Group.StormDragon,             new List<bool>() { true,  true,  true,  true },           true     )); //사우라푸스
        _setting.Add( 13, new Dino(10,              Group.HolyDino,                new List<bool>() { true,  true,  true,  true },           true     )); //아벨리신
        _setting.Add( 14, new Dino(11,              Group.DoubleTarget,            new List<bool>() { true,  true,  true,  true },           true     )); //주히드라
        _setting.Add( 15, new Dino(12,              Group.PteranLab,               new List<bool>() { true,  true,  true,  true },           true     )); //프테라마스터
        // From here on most rows set the fourth flag (Weapon, per the header) to false; key 60 is
        // the only later row with all four true.
        _setting.Add( 16, new Dino(13,              Group.DoubleTarget,            new List<bool>() { true,  true,  true,   false },          true     )); //스켈톤페이스
        _setting.Add( 17, new Dino(14,              Group.BlackUnion,              new List<bool>() { true,  true,  true,   false },          true     )); //사일런스
        _setting.Add( 18, new Dino(15,              Group.HolyDino,                new List<bool>() { true,  true,  true,   false },          true     )); //그라키나토르
        _setting.Add( 19, new Dino(16,              Group.BlackUnion,              new List<bool>() { true,  true,  true,   false },          true     )); //벨로시랩터
        _setting.Add( 21, new Dino(17,              Group.Independent,             new List<bool>() { true,  true,  true,   false },          true     )); //브론토
        _setting.Add( 31, new Dino(18,              Group.BlackUnion,              new List<bool>() { true,  true,  true,   false },          true     )); //기가노이드
        _setting.Add( 46, new Dino(19,              Group.BladeOfNinja,            new List<bool>() { true,  true,  true,   false },          true     )); //앙키로
        _setting.Add( 60, new Dino(20,              Group.DoubleTarget,            new List<bool>() { true,  true,  true,  true  },           true     )); //엠마크
        // The only row that passes false for the Atk5 flag; every other row passes true explicitly
        // even though the constructor defaults to true.
        _setting.Add( 61, new Dino(21,              Group.DoubleTarget,            new List<bool>() { true,  true,  true,   false },          false    )); //노톨
        _setting.Add( 62, new Dino(22,              Group.DoubleTarget,            new List<bool>() { true,  true,  true,   false },          true     )); //입실로
        _setting.Add( 63, new Dino(23,              Group.Independent,             new List<bool>() { true,  true,  true,  false },           true     )); //스피넥스
        _setting.Add( 64, new Dino(24,              Group.MachineCorps,            new List<bool>() { true,  true,  true,  false },           true     )); //스위블러
        _setting.Add( 65, new Dino(25,              Group.DoubleTarget,            new List<bool>() { true,  true,  true,  false },           true     )); //밋실론
        _setting.Add( 66, new Dino(26,              Group.Independent,             new List<bool>() { true,  true,  true,  false },           true     )); //유로페르

        // Assigned only after every Add has succeeded.
        setting = _setting;
    }

    /// <summary>
    /// One table row. Fields are public and mutable, and useSkin keeps the very list passed in, so
    /// changing a record or its list changes the shared table for every caller.
    /// </summary>
    public class Dino
    {
        public int index;
        public Group group;
        /// <summary>
        /// Expected to hold four entries in the order Head, Body, Foot, Weapon, as in the table
        /// header; the constructor does not check the count.
        /// </summary>
        public List<bool> useSkin;
        public bool useAtk5;

        /// <summary>
        /// _useAtk5 may be omitted and then defaults to true.
        /// </summary>
        public Dino(int _index, Group _group, List<bool> _useSkin, bool _useAtk5 = true)
        {
            index = _index;
            group = _group;
            useSkin = _useSkin;
            useAtk5 = _useAtk5;
        }
    }

    /// <summary>
    /// All is the first member and so the default Group value; no table row uses it.
    /// </summary>
    public enum Group
    {
        All,
        StormDragon,
        HolyDino,
        DoubleTarget,
        BlackUnion,
        MachineCorps,
        PteranLab,
        BladeOfNinja,
        Independent
    }
}
