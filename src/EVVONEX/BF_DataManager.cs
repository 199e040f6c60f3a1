using UnityEngine;

namespace EVVONEX
{
    /// <summary>
    /// Holds the player data: the saved one (PlayerPrefs, JSON) or a new one. Keeps the effects joined to the
    /// collections' current rows.
    /// </summary>
    public class BF_DataManager : BF_Singleton<BF_DataManager>
    {
        public PlayerData playerData;

        public BF_DataManager()
        {
            if (PlayerPrefs.HasKey("PlayerData"))
            {
                playerData = JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString("PlayerData"));
            }
            else
            {
                playerData = new PlayerData();
            }

            EventManager._onEffectChange += RefreshEffect;
        }

        public void SavePlayerLocalData()
        {
            PlayerPrefs.SetString("PlayerData", JsonUtility.ToJson(playerData));
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Each effect becomes the sum of the collections' value1 and value2 whose type is that effect.
        /// </summary>
        void RefreshEffect()
        {
            for (int t = 0; t < playerData._EffectInfo.Length; t++)
            {
                float sum = 0;
                for (int i = 0; i < 14; i++)
                {
                    tbl_collection row = BF_Table.Instance.GetTblCollection(playerData._CollectionInfo[i].collectionID);
                    if (row.type1 == t) sum += row.value1;
                    if (row.type2 == t) sum += row.value2;
                }
                playerData._EffectInfo[t].value = sum;
            }
        }
    }
}
