/*
 * Loads ten game tables once, in the constructor, into dictionaries keyed by each row's index
 * field, and answers lookups by index. Load reads the TextAsset at Resources/Table/<row type name>
 * and parses it as an object holding a rows array. It marks each row's hasValue true and stores
 * the row under its index. A missing asset gives an empty table and is not counted. Lookups never
 * throw: an absent index returns default(T).
 */
using System.Collections.Generic;
using UnityEngine;

namespace EVVONEX
{
    /// <summary>
    /// Every game table, read on first use from Resources/Table/&lt;row struct name&gt;.json ({ "rows": [ ... ] }).
    /// An unknown index gives the default row, whose hasValue is false.
    /// </summary>
    public class BF_Table : BF_Singleton<BF_Table>
    {
        /// <summary>
        /// Matches the file's top-level object, whose rows array JsonUtility fills.
        /// </summary>
        class TableFile<T>
        {
            public T[] rows = new T[0];
        }

        Dictionary<int, tbl_Planet> _planet;
        Dictionary<int, tbl_lab> _lab;
        Dictionary<int, tbl_mission> _mission;
        Dictionary<int, tbl_mission_formula> _missionFormula;
        Dictionary<int, tbl_Item> _item;
        Dictionary<int, tbl_Enchant> _enchant;
        Dictionary<int, tbl_collection> _collection;
        Dictionary<int, tbl_Resource> _resource;
        Dictionary<int, tbl_StringCommon> _stringCommon;
        Dictionary<int, tbl_RandomBox> _randomBox;
        int _loaded;

        public BF_Table()
        {
            _planet = Load<tbl_Planet>();
            _lab = Load<tbl_lab>();
            _mission = Load<tbl_mission>();
            _missionFormula = Load<tbl_mission_formula>();
            _item = Load<tbl_Item>();
            _enchant = Load<tbl_Enchant>();
            _collection = Load<tbl_collection>();
            _resource = Load<tbl_Resource>();
            _stringCommon = Load<tbl_StringCommon>();
            _randomBox = Load<tbl_RandomBox>();
        }

        Dictionary<int, T> Load<T>()
        {
            Dictionary<int, T> table = new Dictionary<int, T>();
            TextAsset asset = Resources.Load<TextAsset>("Table/" + typeof(T).Name);
            if (asset == null)
            {
                return table;
            }

            foreach (T row in JsonUtility.FromJson<TableFile<T>>(asset.text).rows)
            {
                // The row is boxed once so SetValue changes that box. Setting a struct row
                // directly would change only a temporary copy, and the key and the stored row both
                // come from the same box.
                object boxed = row;
                typeof(T).GetField("hasValue").SetValue(boxed, true);
                // A duplicate index overwrites the earlier row.
                table[(int)typeof(T).GetField("index").GetValue(boxed)] = (T)boxed;
            }
            // Counts only the tables whose file was found, so IsTableComplete is true only when
            // all ten loaded.
            _loaded++;
            return table;
        }

        static T Get<T>(Dictionary<int, T> table, int index)
        {
            T row;
            // TryGetValue leaves row at default when the index is absent.
            table.TryGetValue(index, out row);
            return row;
        }

        public bool IsTableComplete()
        {
            return _loaded == 10;
        }

        public tbl_Planet GetTblPlanet(int index) { return Get(_planet, index); }
        public tbl_lab GetTblLab(int index) { return Get(_lab, index); }
        public tbl_mission GetTblMission(int index) { return Get(_mission, index); }
        public tbl_mission_formula GetTblMissionFormula(int index) { return Get(_missionFormula, index); }
        public tbl_Item GetTblItem(int index) { return Get(_item, index); }
        public tbl_Enchant GetTblEnchant(int index) { return Get(_enchant, index); }
        public tbl_collection GetTblCollection(int index) { return Get(_collection, index); }
        public tbl_Resource GetTblResource(int index) { return Get(_resource, index); }
        public tbl_StringCommon GetTblStringCommon(int index) { return Get(_stringCommon, index); }
        public tbl_RandomBox GetTblRandomBox(int index) { return Get(_randomBox, index); }
    }
}
