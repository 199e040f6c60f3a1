/*
 * Plays the monster's hit reaction while enabled. For each EventManager.OnMonsterGetDemage it
 * moves the hit particle to a random point inside the configured X and Y ranges. It plays a hit
 * animation whose trigger and speed depend on the bullet type, and shows a pooled flyingText with
 * the damage at that point. G2_Planet.OnDemage passes the same damage, critical flag and bullet
 * type to EventManager.SetMonsterDemage.
 */
using EVVONEX;
using System;
using UnityEngine;

public class G2_Monster : MonoBehaviour {
    Animator _ani;
    public ParticleSystem _HitEft;

    public float _randMinX;
    public float _randMaxX;
    public float _randMinY;
    public float _randMaxY;

    float _x;
    float _y;

    void Awake()
    {
        _ani = GetComponent<Animator>();
    }
    void OnEnable()
    {
        EventManager.OnMonsterGetDemage += GetDemage;
    }
    void OnDisable()
    {
        EventManager.OnMonsterGetDemage -= GetDemage;
    }
    void GetDemage(int damage, bool isCritical, BulletType type)
    {
        _x = UnityEngine.Random.Range(_randMinX, _randMaxX);
        _y = UnityEngine.Random.Range(_randMinY, _randMaxY);
        // X and Y are drawn fresh for every hit and Z stays 0.
        _HitEft.transform.position = new Vector3(_x, _y, 0f);

        GameObject temp = ObjectPool.Instance.PopFromPool("flyingText");
        temp.transform.position = _HitEft.transform.position;
        flyingText ftTemp = temp.GetComponent<flyingText>();

        // A bullet type outside these three keeps the previous animator speed and fires no
        // trigger.
        if (type == BulletType.Normal)
        {
            _ani.speed = 2;
            _ani.SetTrigger("Hit");
        }
        else if (type == BulletType.Dual)
        {
            _ani.speed = 3;
            _ani.SetTrigger("Hit_Middle");
        }
        else if (type == BulletType.AtOnce)
        {
            _ani.speed = 4;
            _ani.SetTrigger("Hit_Large");
        }

        _HitEft.Play();

        // Critical hits get red text at 1.2 scale, other hits white text at scale 1.
        if (isCritical)
        {
            ftTemp._color = new Color32(255, 0, 0, 255);
            temp.transform.localScale =  new Vector3(1.2f, 1.2f, 1.2f);
        }
        else
        {
            ftTemp._color = new Color32(255, 255, 255, 255);
            temp.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        ftTemp._msg = damage.ToString();
        // Colour and message are set before activation, so the text is configured when it becomes
        // active.
        temp.SetActive(true);

    }
}
