using System;
using UnityEngine;

namespace EVVONEX
{
    /// <summary>
    /// The app object of the scene: language, quit time and the play-data-loaded event.
    /// </summary>
    public class BF_App : BF_Singleton_MonoBehaviour<BF_App>
    {
        public DateTime _quitTime;

        void Awake()
        {
            if (PlayerPrefs.HasKey("QuitTime"))
            {
                _quitTime = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("QuitTime")));
            }
            else
            {
                _quitTime = UnbiasedTime.Instance.Now();
            }
        }

        // Start runs after every object's OnEnable, so all listeners have subscribed by now.
        void Start()
        {
            EventManager.SetPlaydataLoaded();
        }

        void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                SaveQuitTime();
            }
        }

        void OnApplicationQuit()
        {
            SaveQuitTime();
        }

        void SaveQuitTime()
        {
            PlayerPrefs.SetString("QuitTime", UnbiasedTime.Instance.Now().ToBinary().ToString());
            BF_DataManager.Instance.SavePlayerLocalData();
        }

        public int LoadLanguage()
        {
            return PlayerPrefs.HasKey("Language") ? PlayerPrefs.GetInt("Language") : (int)eLanguage.English;
        }
    }
}
