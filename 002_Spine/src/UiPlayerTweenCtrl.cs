/*
 * Each click on this object flips the play direction of its UIPlayTween between Forward and
 * Reverse.
 */
using UnityEngine;
/// <summary>
/// 控制UIPlayTween滑鼠點擊切換方向
/// </summary>
public class UIPlayerTweenCtrl : MonoBehaviour
{
    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = ChangeDirection;
    }

    void Start()
    {

    }

    void Update()
    {
    }

    public void ChangeDirection()
    {

        ChangeDirection(this.gameObject);
    }

    private void ChangeDirection(GameObject btnObj)
    {
        AnimationOrTween.Direction direction = transform.GetComponent<UIPlayTween>().playDirection;
        
        // Any direction other than Forward, Toggle included, becomes Forward. The UIPlayTween is
        // fetched on every access, so it must stay on this object.
        if (direction == AnimationOrTween.Direction.Forward)
        {
            transform.GetComponent<UIPlayTween>().playDirection = AnimationOrTween.Direction.Reverse;
        }
        else
        {
            transform.GetComponent<UIPlayTween>().playDirection = AnimationOrTween.Direction.Forward;
        }
    }

}
