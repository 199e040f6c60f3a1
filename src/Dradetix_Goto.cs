/*
 * Moves a pooled object from where it is shown to _targetPostion over driftSecond seconds, turning
 * it back to startRotation, then returns it to the pool. OnEnable starts each drift and freezes
 * any Rigidbody. When time runs out, StopDrift snaps to the target and frees the Rigidbody, and
 * the object is pushed to the pool under poolItemName.
 */
using UnityEngine;

public class Dradetix_Goto : MonoBehaviour {

    public Vector3 _targetPostion;
    
    //Drift.
    public string poolItemName = "Bullet01_Right";
    public float driftSecond = 3.0f;
    private Vector3 driftPosition;
    /// <summary>
    /// Set only in Start, so every later drift turns back to the rotation from the first use.
    /// </summary>
    private Quaternion startRotation;
    private Quaternion driftRotation;
    private float driftTimer;
    private bool isDrifting;
	// Use this for initialization
	void Start () 
    {
        //방향.
        startRotation = transform.rotation;
        driftPosition = transform.position;
        driftRotation = transform.rotation;
    }

    // Each use, the first one and each return from the pool, drifts from where it is shown.
    void OnEnable()
    {
        StartDrift();
    }

    private void StartDrift()
    {
        isDrifting = true;
        driftTimer = 0.0f;
        driftPosition = transform.position;
        driftRotation = transform.rotation;

        Rigidbody rg = this.gameObject.GetComponent<Rigidbody>();
        if (rg != null)
        {
            rg.velocity = Vector3.zero;
            rg.constraints = RigidbodyConstraints.FreezeAll;            //Total Freeze.
        }
    }
    
    private void StopDrift()
    {
        isDrifting = false;
        // Snaps exactly to the target, because Update stops lerping before progress reaches 1.
        transform.position = _targetPostion;
        transform.rotation = startRotation;

        Rigidbody rg = this.gameObject.GetComponent<Rigidbody>();
        if (rg != null)
        {
            rg.velocity = Vector3.zero;
            rg.constraints = RigidbodyConstraints.None;
        }

    }

    // Update is called once per frame
    void Update () 
    {
        driftTimer += Time.deltaTime;
        if (driftTimer > driftSecond)
        {
            StopDrift();
            Singleton<ObjectPool>.Instance.PushToPool(poolItemName, this.gameObject);
            return;
        }

        // E.g. driftSecond 3 and driftTimer 1.5 give 0.5, halfway from the drift start to the
        // target.
        float progress = driftTimer / driftSecond;

        transform.position = Vector3.Lerp(driftPosition, _targetPostion, progress);
        transform.rotation = Quaternion.Slerp(driftRotation, startRotation, progress);
    }
}
