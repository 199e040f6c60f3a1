/*
 * Runs the fight on the current planet. It spawns a pooled monster from the planet table, tracks
 * its HP, and pays gold and reports a score on each kill. It steps through monster IDs up to 9,
 * and ID 9 is a timed boss wave. OnDemage is the entry point: at zero HP it sets _result, either
 * directly or through BossClearCheck, and NextLevel turns _result into a coroutine that returns
 * the old monster to the pool and spawns the next. Progress (planet, monster ID, monster HP, boss
 * flag, gold) is shared through playerData, while the timer, cut-scene and gold flags decide which
 * path a kill takes.
 */
using EVVONEX;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class G2_Planet : MonoBehaviour
{
    [Header("[HP Bar]")]
    public int hp;
    public Image Hpbar;
    public Text HpText;
    public Image TimeBar;

    [Header("[Monster]")]
    public Transform _monsterRoot;
    /// <summary>
    /// Shared countdown. BossTimer counts the boss time in it, and BossDeath and BossFail reuse it
    /// for their waits. BossClearCheck reads it, so a value above zero at the kill means the boss
    /// was beaten in time.
    /// </summary>
    private float _leftTime;
    /// <summary>
    /// Handle of the running BossTimer, kept so that kills, Escape and NextLevel can stop it.
    /// </summary>
    Coroutine _bossTimer;
    public Transform bossTextObj;
    public Transform monsterNumber;

    /// <summary>
    /// Slope and offset of the gold formula in GoldFromMonster.
    /// </summary>
    public float _a;
    public int _b;

    [Header("[Boss]")]
    public Button _retry;
    public Button _escape;
    public Transform _goldMonster;
    public float _bossFightingTime;

    public ParticleSystem _HitEft;
    public float _randMinX;
    public float _randMaxX;
    public float _randMinY;
    public float _randMaxY;

    public GameObject _camShaker;

    [Header("[Space]")]
    public Transform _spaceObj;
    public Animator _paticleFollow;

    Animator _anim;
    Animator _animMonster;

    int curTblID;
    int curMontID;
    /// <summary>
    /// _curHP is not clamped, so an overkill hit leaves it negative and the bar and text show that
    /// value.
    /// </summary>
    double _maxHp;
    double _curHP;
    string resourceName;
    GameObject _monster;
    string _poolMonsterName;
    float _planetScale;
     
    /// <summary>
    /// True while BossDeath plays, so further boss kills during the cut-scene do not start it
    /// again.
    /// </summary>
    bool _isBossCutScene;
    /// <summary>
    /// Set by CallGoldMonster. It makes every hit pay gold and turns the outcome into GoldBossClear
    /// or GoldBossFail.
    /// </summary>
    bool _isGoldboss;


    /// <summary>
    /// Gold paid for draining the gold monster's full HP; CallGoldMonster recomputes it.
    /// </summary>
    int _goldBossBonus = 1;

    ResultMode _result = ResultMode.NormalMonsterClear;
    
    /// <summary>
    /// GetMaxHp must run before the HP bar is drawn, and _anim must be fetched before BossWaveCheck
    /// fires its Start trigger.
    /// </summary>
    void Start()
    {
        GetCurID();
        GetMaxHp();
        GetCurMonsterID();
        ChangeBG();
        ChangePlanetScale();
        gameObject.GetComponent<SpriteRenderer>().sprite = Dradetix_Resource.GetSprite(BF_Table.Instance.GetTblResource(BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).icon).resource);

        _anim = bossTextObj.GetComponent<Animator>();

        _poolMonsterName = BF_Table.Instance.GetTblResource(BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).Monster[BF_DataManager.Instance.playerData._monsterID].ResourceID).resource;
        _monster = ObjectPool.Instance.PopFromPool(_poolMonsterName, _monsterRoot);
        _monster.SetActive(true);

        Hpbar.fillAmount = (float)(_curHP / _maxHp);
        HpText.text = _curHP.ToString();
        BossWaveCheck();
    }

    void ChangePlanetScale()
    {
        // ID 0 gives scale 0.5 and ID 9 gives 1.4.
        _planetScale = 0.1f * BF_DataManager.Instance.playerData._monsterID + 0.5f ;
        gameObject.transform.localScale = new Vector3(_planetScale,_planetScale,_planetScale);
    }
    void ChangeBG()
    {
        _spaceObj.GetComponent<SpriteRenderer>().sprite = Dradetix_Resource.GetSprite(BF_Table.Instance.GetTblResource(BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).spaceResourceID).resource);
    }
    void onEnable()
    {
        Refresh();
    }
    void Refresh()
    {
        HpText.text = _curHP.ToString();
        Hpbar.fillAmount = (float)(_curHP / _maxHp);
    }

    void RefreshTime()
    {
        
    }
    void GetCurID()
    {
        curTblID = BF_DataManager.Instance.playerData._planetID;
    }
    void GetCurMonsterID()
    {
        curMontID = BF_DataManager.Instance.playerData._monsterID;
    }
    void GetMaxHp()
    {
        // HP scales with the player's manual damage and a random 0.8 to 1.2 factor, so a tougher
        // player meets a tougher monster; effect slot 10 lowers it.
        _maxHp = BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).Monster[BF_DataManager.Instance.playerData._monsterID].HP * BF_DataManager.Instance.playerData._manualDamage * UnityEngine.Random.RandomRange(0.8f, 1.2f) * (1 -(BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.DecMonsterHPRate].value));
        // Resetting _curHP here is what gives every newly spawned monster full health.
        _curHP = _maxHp;
    }

    /// <summary>
    /// Applies the hit, redraws HP and forwards the hit to the monster's reaction. The steps after
    /// that depend on the gold-boss and boss flags.
    /// </summary>
    public void OnDemage(int damage, bool isCritical, BulletType type)
    {
        _curHP -= damage;
        Refresh();
        EventManager.SetMonsterDemage(damage, isCritical, type);

        if (_isGoldboss)
        {
            // Pays a share of _goldBossBonus in proportion to the damage. Example: bonus 375 and
            // max HP 1000 give 37 for a 100 hit. A 2 hit gives 0.75, which truncates to 0.
            int getGold = (int)(_goldBossBonus * ((float)damage / _maxHp));
            BF_DataManager.Instance.playerData.gold += getGold;
            EventManager.ChangeMoney(BF_DataManager.Instance.playerData.gold);
        }

        if (_curHP <= 0)
        {
            TimeBar.fillAmount = 0f;
            // The collider stays off until SetLevel or CallGoldMonster enables it on the next
            // pooled monster.
            _monster.GetComponent<BoxCollider>().enabled = false;
            _escape.gameObject.SetActive(false);

            // Boss-flagged kills go through BossClearCheck, which sets _result from the time left
            // and the gold flag. This path also covers the gold monster and the random monsters
            // that follow a failed boss.
            if (BF_DataManager.Instance.playerData._isBoss)
            {
                if (!_isBossCutScene)
                {
                    EventManager.SetMonsterDie(gameObject);
                    GetGold();
                    BossClearCheck();
                    NextLevel();
                }
            }
            else
            {
                EventManager.SetMonsterDie(gameObject);
                GetGold();
                _result = ResultMode.NormalMonsterClear;
                NextLevel();
            }
        }
    }

    /// <summary>
    /// Example with _a 10 and _b 5: p 0, m 3 gives x 3 and (int)(1*3+5) = 8. m 10 gives
    /// (int)(10+5)*5 = 75.
    /// </summary>
    int GoldFromMonster(int p, int m)
    {
        int x = p * 10 + m;
        int y;

        if (m == 10)
        {
            y = (int)(_a / 10 * x + _b) * 5;
        }
        else
        {
            y = (int)(_a / 10 * x + _b);
        }
        return y;
    }

    /// <summary>
    /// Planet 1, monster 0 maps to p 0, m 1; the boss (ID 9) maps to m 10, the fivefold case.
    /// </summary>
    void GetGold()
    {
        int p = BF_DataManager.Instance.playerData._planetID - 1;
        int m = BF_DataManager.Instance.playerData._monsterID + 1;

        int x = this.GoldFromMonster(p, m);

        BF_DataManager.Instance.playerData.gold += x;

        EventManager.ChangeMoney(BF_DataManager.Instance.playerData.gold);
        RankingReport();
    }
    /// <summary>
    /// Works out to planetID*10 + monsterID + 1. Example: planet 2, monster 4 reports 25.
    /// </summary>
    private void RankingReport()
    {
        int p = BF_DataManager.Instance.playerData._planetID - 1;
        int m = BF_DataManager.Instance.playerData._monsterID + 1;
        int totalPoint = (p + 1) * 10 + (m);
        Singleton<GPGS>.Instance.ReportScore(totalPoint);
    }

    /// <summary>
    /// Spawns the entry for playerData._monsterID at full HP and stores that HP in playerData;
    /// callers return the old monster to the pool first. BossWaveCheck runs last so the boss UI and
    /// _isBoss match the new ID.
    /// </summary>
    void SetLevel()
    {
        Hpbar.fillAmount = 1f;
        this.GetMaxHp();
        BF_DataManager.Instance.playerData._MonsterHP = _maxHp;
        HpText.text = _maxHp.ToString();
        gameObject.GetComponent<SpriteRenderer>().sprite = Dradetix_Resource.GetSprite(BF_Table.Instance.GetTblResource(BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).icon).resource);
        ChangePlanetScale();
       

        _poolMonsterName = BF_Table.Instance.GetTblResource(BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).Monster[BF_DataManager.Instance.playerData._monsterID].ResourceID).resource;
        
        _monster = ObjectPool.Instance.PopFromPool(_poolMonsterName, _monsterRoot);
        _monster.GetComponent<BoxCollider>().enabled = true;

        _monster.SetActive(true);

        EventManager.SetMonsterOn();

        BossWaveCheck();
    }
    /// <summary>
    /// Takes its look from entry monsterID, but GetMaxHp reads playerData._monsterID for HP. It
    /// skips BossWaveCheck, so _isBoss and the boss UI stay as they were.
    /// </summary>
    void SetLevel(int monsterID)
    {
        if (monsterID >= 0 || monsterID <= 8)
        {
            Hpbar.fillAmount = 1f;
            this.GetMaxHp();
            BF_DataManager.Instance.playerData._MonsterHP = _maxHp;
            HpText.text = _maxHp.ToString();

            _poolMonsterName = BF_Table.Instance.GetTblResource(BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).Monster[monsterID].ResourceID).resource;

            _monster = ObjectPool.Instance.PopFromPool(_poolMonsterName, _monsterRoot);
            _monster.GetComponent<BoxCollider>().enabled = true;

            _monster.SetActive(true);
        }
        
    }
    /// <summary>
    /// ID 9 starts the boss wave: intro trigger, timer, Escape shown, gold-monster button hidden,
    /// _isBoss set. Any other ID clears all of these.
    /// </summary>
    void BossWaveCheck()
    {
        if (BF_DataManager.Instance.playerData._monsterID == 9)
        {
            _anim.SetTrigger("Start");
            _bossTimer = StartCoroutine(BossTimer());
            _escape.gameObject.SetActive(true);
            _retry.gameObject.SetActive(false);
            _goldMonster.transform.gameObject.SetActive(false);
            BF_DataManager.Instance.playerData._isBoss =  true;
        }
        else
        {
            TimeBar.fillAmount = 0;
            _escape.gameObject.SetActive(false);
            _retry.gameObject.SetActive(false);
            BF_DataManager.Instance.playerData._isBoss = false;
            _goldMonster.transform.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Each 0.05 s step removes 0.05/_bossFightingTime of the bar, so the bar empties as _leftTime
    /// reaches 0. Example: 10 s takes about 200 steps.
    /// </summary>
    IEnumerator BossTimer()
    {
        _leftTime = _bossFightingTime;
        TimeBar.fillAmount = 1f;
        while (_leftTime > 0)
        {
            TimeBar.fillAmount -= 0.05f / _bossFightingTime;
            yield return new WaitForSeconds(0.05f);
            _leftTime -= 0.05f;
        }
        // At timeout _leftTime is at or below zero, so BossClearCheck records BossFail or
        // GoldBossFail.
        BossClearCheck();
        NextLevel();
        // BossClearCheck has already cleared _isGoldboss, so this branch runs after every timeout.
        if (!_isGoldboss)
        {
            SetRetryButton();
            _isGoldboss = false;
        }
        _isGoldboss = false;
    }

    /// <summary>
    /// Retry replaces the monster counter only while _isBoss is set.
    /// </summary>
    void SetRetryButton()
    {
        if (BF_DataManager.Instance.playerData._isBoss)
        {
            _retry.gameObject.SetActive(true);
            monsterNumber.gameObject.SetActive(false);
        }
        else
        {
            _retry.gameObject.SetActive(false);
            monsterNumber.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Clears _isBoss and forces NormalMonsterClear, so NextMonster moves ID 8 to 9 and
    /// BossWaveCheck starts a fresh boss wave.
    /// </summary>
    public void Retry()
    {
        ObjectPool.Instance.PushToPool(_poolMonsterName, _monster);
        BF_DataManager.Instance.playerData._isBoss = false;
        SetRetryButton();
        _result = ResultMode.NormalMonsterClear;
        NextLevel();
    }
    /// <summary>
    /// _isBoss is still set here, so SetRetryButton shows Retry, and NextLevel runs BossFail.
    /// </summary>
    public void Escape()
    {
        if (_bossTimer != null)
        {
            StopCoroutine(_bossTimer);
        }

        TimeBar.fillAmount = 0;
        _leftTime = 0f;

        SetRetryButton();
        _result = ResultMode.BossFail;
        NextLevel();
    }

    IEnumerator Wait(float time)
    {
        yield return new WaitForSeconds(time);
    }
    /// <summary>
    /// Shakes the camera and plays the clear trigger, then fires a hit burst every 0.25 s for 4 s
    /// (16 bursts). It pools the boss and waits 1 s, then starts a fade and waits about 1.1 s more.
    /// After that it moves to the next planet's first monster.
    /// </summary>
    IEnumerator BossDeath()
    {
        _isBossCutScene = true;
        float time = 4f;
        _camShaker.SetActive(true);

        _leftTime = time;
        _anim.SetTrigger("Clear");
        EventManager.SetBossDie(this.gameObject);

        Dradetix_Vibration.Vibrate(100);
        while (_leftTime > 0)
        {
            float _x = UnityEngine.Random.Range(_randMinX, _randMaxX);
            float _y = UnityEngine.Random.Range(_randMinY, _randMaxY);
            _HitEft.transform.position = new Vector3(_x, _y, 0f);
            _HitEft.Play();

            _leftTime -= 0.25f;
            yield return new WaitForSeconds(0.25f);
        }

        ObjectPool.Instance.PushToPool(_poolMonsterName, _monster);
        _paticleFollow.SetTrigger("MoveAway");

        _leftTime = 1f;
        while (_leftTime > 0)
        {

            _leftTime -= 0.25f;
            yield return new WaitForSeconds(0.25f);
        }
        EventManager.SetFadeColor(new Color32(0, 0, 0, 255), 0.5f, FadeType.OutIn);
        _leftTime = 1.125f;
        while (_leftTime > 0)
        {

            _leftTime -= 0.1f;
            yield return new WaitForSeconds(0.1f);
        }

        // With nextID 0 the planet and monster IDs are left unchanged.
        if (BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).nextID != 0)
        {
            int next = BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).nextID;

            BF_DataManager.Instance.playerData._planetID = next;
            BF_DataManager.Instance.playerData._monsterID = 0;
            // SetLevel later overwrites this with the scaled _maxHp.
            BF_DataManager.Instance.playerData._MonsterHP = BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).Monster[BF_DataManager.Instance.playerData._monsterID].HP;
            curTblID = next;

            ChangeBG();
            SetLevel();
           
        }
        _isBossCutScene = false;
        // The boss clear counts toward the KillMonster mission before progress is saved.
        BF_DataManager.Instance.playerData._missionInfo[(int)MissionType.KillMonster].currentValue++;
        BF_DataManager.Instance.SavePlayerLocalData();
    }

    /// <summary>
    /// Swaps the current monster for the timed gold monster. playerData._monsterID is left as is,
    /// so CurrentMonster can bring the same entry back afterwards.
    /// </summary>
    public void CallGoldMonster()
    {
        _escape.gameObject.SetActive(false);
        _retry.gameObject.SetActive(false);

        int goldMonsterID = 9;

        ObjectPool.Instance.PushToPool(_poolMonsterName, _monster);
        BF_DataManager.Instance.playerData._MonsterHP = BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).Monster[goldMonsterID].HP;

        Hpbar.fillAmount = 1f;
        this.GetMaxHp();
        BF_DataManager.Instance.playerData._MonsterHP = _maxHp;
        // Five times the boss-level gold for this planet. Example with the 75 from GoldFromMonster
        // gives a 375 bonus.
        _goldBossBonus = this.GoldFromMonster(BF_DataManager.Instance.playerData._planetID - 1, goldMonsterID + 1) * 5;
        HpText.text = _maxHp.ToString();

        _poolMonsterName = BF_Table.Instance.GetTblResource(108).resource;

        _monster = ObjectPool.Instance.PopFromPool(_poolMonsterName, _monsterRoot);
        _monster.GetComponent<BoxCollider>().enabled = true;

        _monster.SetActive(true);

        _anim.SetTrigger("Feaver");

        _isGoldboss = true;
        _isBossCutScene = false;
        // Setting _isBoss routes the gold monster's death through BossClearCheck. BossWaveCheck is
        // not called here.
        BF_DataManager.Instance.playerData._isBoss = true;

        _bossTimer = StartCoroutine(BossTimer());
    }

    /// <summary>
    /// Acts only on a boss wave (ID 9 with _isBoss set). It plays Fail, waits 2 s, then drops to ID
    /// 8 with a random look. _isBoss stays set, so Retry remains the way back to the boss.
    /// </summary>
    IEnumerator BossFail()
    {
        _isBossCutScene = false;
        if(BF_DataManager.Instance.playerData._isBoss && BF_DataManager.Instance.playerData._monsterID == 9)
        {
            _anim.SetTrigger("Fail");
            _leftTime = 2f;

            while (_leftTime > 0)
            {
                _leftTime -= 0.25f;
                yield return new WaitForSeconds(0.25f);
            }
            ObjectPool.Instance.PushToPool(_poolMonsterName, _monster);
            BF_DataManager.Instance.playerData._monsterID = 8;
            // The integer Range excludes its upper bound, so entries 0 to 7.
            int randmonsterID = UnityEngine.Random.Range(0, 8);

            BF_DataManager.Instance.playerData._MonsterHP = BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).Monster[randmonsterID].HP;

            SetLevel(randmonsterID);

        }
    }
    /// <summary>
    /// Reached while _isBoss is still set after a failed boss. BossClearCheck sees ID 8 and picks
    /// RandomMonster, so kills keep spawning random looks until Retry clears _isBoss.
    /// </summary>
    IEnumerator RandomMonster()
    {
        ObjectPool.Instance.PushToPool(_poolMonsterName, _monster);
        BF_DataManager.Instance.playerData._monsterID = 8;
        int randmonsterID = UnityEngine.Random.Range(0, 8);

        BF_DataManager.Instance.playerData._MonsterHP = BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).Monster[randmonsterID].HP;

        SetLevel(randmonsterID);

        yield return new WaitForSeconds(0.1f);
    }
    /// <summary>
    /// Steps the ID up but never past 9. Example: 8 becomes 9 and SetLevel starts the boss wave,
    /// while 9 stays 9.
    /// </summary>
    IEnumerator NextMonster()
    {
        ObjectPool.Instance.PushToPool(_poolMonsterName, _monster);
        if (BF_DataManager.Instance.playerData._monsterID < 9)
        {
            BF_DataManager.Instance.playerData._monsterID += 1;
        }
        BF_DataManager.Instance.playerData._MonsterHP = BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).Monster[BF_DataManager.Instance.playerData._monsterID].HP;

        SetLevel();
        

        yield return new WaitForSeconds(0.1f);
    }
    /// <summary>
    /// Respawns the current ID after a gold-monster fight, whether it was won or lost.
    /// </summary>
    IEnumerator CurrentMonster()
    {
        ObjectPool.Instance.PushToPool(_poolMonsterName, _monster);

        BF_DataManager.Instance.playerData._MonsterHP = BF_Table.Instance.GetTblPlanet(BF_DataManager.Instance.playerData._planetID).Monster[BF_DataManager.Instance.playerData._monsterID].HP;

        SetLevel();


        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Another dispatcher that chooses by _leftTime and _isGoldboss instead of _result. It saves
    /// progress right after starting the coroutine.
    /// </summary>
    public void NextLevel_back()
    {
        if (BF_DataManager.Instance.playerData._monsterID == 9 && _leftTime > 0 && !_isGoldboss)
        {
            if(_bossTimer != null)
            {
                StopCoroutine(_bossTimer);
            }
            StartCoroutine(BossDeath());
            
        }
        else if (BF_DataManager.Instance.playerData._monsterID == 9 && _leftTime <= 0 && !_isGoldboss)
        {
            if (_bossTimer != null)
            {
                StopCoroutine(_bossTimer);
            }
            StartCoroutine(BossFail());
            
        }
        else
        {
            if (_bossTimer != null)
            {
                StopCoroutine(_bossTimer);
            }
            StartCoroutine(NextMonster());
            
        }
        BF_DataManager.Instance.SavePlayerLocalData();
    }

    /// <summary>
    /// At ID 9 the time left decides BossClear or BossFail, and other IDs give RandomMonster. A
    /// gold-monster fight overrides both, then clears the gold flag.
    /// </summary>
    void BossClearCheck()
    {
        if (BF_DataManager.Instance.playerData._monsterID == 9)
        {
            if (_leftTime > 0)
            {
                _result = ResultMode.BossClear;
            }
            else
            {
                _result = ResultMode.BossFail;
            }
        }
        else
        {
            _result = ResultMode.RandomMonster;
        }
        if (_isGoldboss)
        {
            if (_leftTime > 0)
            {
                _result = ResultMode.GoldBossClear;
            }
            else
            {
                _result = ResultMode.GoldBossFail;
            }
            _isGoldboss = false;
        }

        if (_bossTimer != null)
        {
            StopCoroutine(_bossTimer);
        }
    }

    /// <summary>
    /// _result is not reset here, so a later call without a new outcome repeats the same branch.
    /// </summary>
    public void NextLevel()
    {
        switch (_result)
        {
            case ResultMode.BossClear:
                StartCoroutine(BossDeath());
                
                break;
            case ResultMode.BossFail:
                
                StartCoroutine(BossFail());
                
                break;
            case ResultMode.GoldBossClear:
                StartCoroutine(CurrentMonster());
                break;
            case ResultMode.GoldBossFail:
                StartCoroutine(CurrentMonster());
                break;
            case ResultMode.NormalMonsterClear:
                if (_bossTimer != null)
                {
                    StopCoroutine(_bossTimer);
                }
                StartCoroutine(NextMonster());
                break;
            
            case ResultMode.RandomMonster:
                StartCoroutine(RandomMonster());
                break;
            default:
                break;
        }
    }
}
