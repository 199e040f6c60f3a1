/*
 * Debug panel. Buttons wired in Awake parse numbers from input fields and write the planet and
 * monster ids, gold, jewels and coins directly into player data. Each change raises the matching
 * event so listeners update, and another button sets all three currencies to zero. All input goes
 * through int.Parse, which throws on text that is not an integer, such as an empty field.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using EVVONEX;

public class G2_Cheat : MonoBehaviour {

    public InputField _planetNum;
    public InputField _monsterNum;
    public InputField _goldAmount;
    public InputField _redJewelAmount;
    public InputField _greenJewelAmount;
    public Button _btn;
    public Button _btnGetGold;
    public Button _btnGetRedJewel;
    public Button _btnGetGreenJewel;
    public Button _btnEraseAll;


    void Awake() {
        _btn.onClick.AddListener(ChangeLevel);
        _btnGetGold.onClick.AddListener(ChangeGold);
        _btnGetRedJewel.onClick.AddListener(ChangeRedJewel);
        _btnGetGreenJewel.onClick.AddListener(ChangeGreenJewel);
        _btnEraseAll.onClick.AddListener(EraseAll);
    }

    public void OpenKeyboard() {
        // Opens the on-screen keyboard with empty text, the default layout, autocorrection and
        // multiline off, and secure entry on.
        TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, true);
    }

    public void ChangeLevel() {

        {
            int planetNum = int.Parse(_planetNum.text);
            // Clamped to 1–1000.
            if (planetNum > 1000)
                planetNum = 1000;
            else if (planetNum < 1)
                planetNum = 1;

            BF_DataManager.Instance.playerData._planetID = planetNum;
        }

        {
            int monsterNum = int.Parse(_monsterNum.text);
            // Values above 9 become 8 and values below 0 become 0, while 9 itself passes: 12 gives
            // 8, 9 stays 9, −3 gives 0.
            if (monsterNum > 9)
                monsterNum = 8;
            else if (monsterNum < 0)
                monsterNum = 0;

            BF_DataManager.Instance.playerData._monsterID = monsterNum;
        }

        // Needs a scene object named "Planet" with G2_Planet. NextLevel runs after both ids are
        // written.
        GameObject go = GameObject.Find("Planet");
        go.GetComponent<G2_Planet>().NextLevel();
    }

    public void ChangeGold() {
        // Parsed as int and widened to double, so one entry is limited to the int range.
        double num = int.Parse(_goldAmount.text);
        BF_DataManager.Instance.playerData.gold += num;
        // The gold and coin events get the added amount, while the jewel event gets the new total.
        EventManager.ChangeMoney(num);
    }
    public void ChangeRedJewel() {
        int num = int.Parse(_redJewelAmount.text);
        BF_DataManager.Instance.playerData._jewel += num;
        EventManager.ChangeJewel(BF_DataManager.Instance.playerData._jewel);
    }
    public void ChangeGreenJewel() {
        int num = int.Parse(_greenJewelAmount.text);
        BF_DataManager.Instance.playerData._coin += num;
        EventManager.ChangeCoin(num);
    }

    public void EraseAll() {
        BF_DataManager.Instance.playerData._coin = 0;
        EventManager.ChangeCoin(0);
        BF_DataManager.Instance.playerData.gold = 0;
        EventManager.ChangeMoney(0);
        BF_DataManager.Instance.playerData._jewel = 0;
        EventManager.ChangeJewel(0);
    }
}
