/*
 * Shows a pooled floating TextMesh message in _color, then returns itself to the pool under
 * poolItemName after lifeTime seconds. The timer resets before the push, so the next reuse starts
 * from zero.
 */
using UnityEngine;

public class flyingText : MonoBehaviour{

    #region Var
    public TextMesh _textMesh;

    public Color32 _color;
    public Vector3 _position;
    private Color _tempColor;
    public string _msg;

    public string poolItemName = "flyingText";
    public float lifeTime = 1.0f;
    public float _elapsedTime = 0.0f;


    public int _size = 32;

    private bool _isInitialized = false;
    #endregion

    void OnEnable()
    {
        OnFlyText();
    }

    void OnFlyText()
    {
        _textMesh.color = _color;
        _tempColor = _color;
        _textMesh.text = _msg;
    }

    void Update()
    {
        if (GetTimer() > lifeTime)
        {
            SetTimer();
            Singleton<ObjectPool>.Instance.PushToPool(poolItemName, this.gameObject);
        }
    }

    private float GetTimer()
    {
        // Adds this frame's time and returns the new total, so it must run only once per frame.
        return _elapsedTime += Time.deltaTime;
    }

    private void SetTimer()
    {
        _elapsedTime = 0.0f;
    }
}
