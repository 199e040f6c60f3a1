/*
 * Moves a pooled bullet toward a target point and hands it back to the pool when its lifetime runs
 * out or when it touches a monster. OnEnable turns the bullet to face _target and finds the planet
 * to damage. Update eases the bullet toward the target. On a trigger with a "Monster"-tagged
 * collider, a bullet with _isTrigger set passes its damage, critical flag and type to that planet.
 */
using EVVONEX;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class G2_Bullet01 : MonoBehaviour {

    public string poolItemName = "Bullet01_Right";
    public float moveSpeed = 3f;
    public float lifeTime = 0.25f;
    public Vector3 _target = new Vector3(0f, 0f, 0f);

    private float _elapsedTime; // 경과시간 변수
    private bool _isInitialized;

    public int _damage;
    public bool _isCirtical;
    public bool _isTrigger;
    public BulletType _type;

    private G2_Planet _enermy;

    void OnEnable() {
        if (!_isInitialized) {
            _isInitialized = true;
        }

        // The offset is measured from the current position when the bullet is enabled, so callers
        // must place the bullet before SetActive(true), as the shooting code does.
        float _targetx = _target.x - transform.position.x;
        float _targety = _target.y - transform.position.y;
        float _angle = Mathf.Atan2(_targety, _targetx) * Mathf.Rad2Deg;
        // Atan2 gives degrees from the +x axis. A target above uses angle − 90, so straight up
        // (90°) gives 0. Any other target uses angle + 90, so straight down (−90°) also gives 0.
        if (_targety > 0.0f) {
            transform.rotation = Quaternion.Euler(0.0f, 0.0f, _angle - 90.0f); 
        }
        else {
            transform.rotation = Quaternion.Euler(0.0f, 0.0f, _angle + 90.0f);
        }

        _enermy = FindObjectOfType<G2_Planet>();

        _elapsedTime = 0;
    }

    // 매 프레임마다 호출되는 함수
    void Update() {
        // Each frame the bullet covers the fraction moveSpeed·deltaTime of the remaining gap, so
        // it slows as it closes in. At speed 3 and 60 fps it moves 5% of the gap per frame.
        transform.position += (_target - transform.position) * moveSpeed * Time.deltaTime;
        // 'lifeTime' 시간이 지나면 총알을 풀 반환
        if (GetTimer() > lifeTime) {
            // 초기화 타이머
            SetTimer();

            Singleton<ObjectPool>.Instance.PushToPool(poolItemName, this.gameObject);
        }
    }

    // 총알의 충돌 검출 함수
    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Monster") {

            // 생명 시간 제한 검출 함수로 해서 충독된 총알을 다시 반환한다.
            Singleton<ObjectPool>.Instance.PushToPool(poolItemName, this.gameObject);

            if (_isTrigger)
                _enermy.OnDemage(_damage, _isCirtical, _type);
        }
    }

    // 경과된 시간을 반환하는 함수
    private float GetTimer() {
        // Each call adds the frame time, so calling this once per frame is what advances the
        // timer.
        return _elapsedTime += Time.deltaTime;
    }

    // 경과시간 변수 초기화 함수
    private void SetTimer() {
        _elapsedTime = 0;
    }
}
