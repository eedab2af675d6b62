/*
 * Bounces a drill for 5 seconds, then pulls it in. Each frame, Update sets the rigidbody velocity
 * along the up vector at 1600 and mirrors the rotation when the drill crosses y ±400 or x ±800
 * while heading outward. After the coroutine sets bStopGo, Update only spins it 5° per frame while
 * a 1.5 s tween moves it to the world origin and shrinks it. The tween's completion dispatches
 * event 58 carrying bSendEvent, plays a sound and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class FH2ElectricDrill : FH2MapCannon
{
    private float _speed = 1600;

    private Vector3 _dir;
    private Vector3 _angle;

    private const float WIDTH_SIDE = 780f;
    private const float HEIGHT_SIDE = 380f;

    private Rigidbody _selfRigidBody;

    private bool bStopGo;

    void Start()
    {
        _selfRigidBody = gameObject.GetComponent<Rigidbody>();
        StartCoroutine(ThowGameObj());
    }

    IEnumerator ThowGameObj()
    {
        yield return new WaitForSeconds(5);
        bStopGo = true;

        HOTween.To(gameObject.transform, 1.5f, new TweenParms().Prop("position", Vector3.zero)
            .Prop("localScale", Vector3.zero).OnComplete(OnComplete));
    }

    void OnComplete()
    {
        FH2Event.DispatchEvent(58, FH2Tool.CreatFishMasterData(bSendEvent));
        FH2Tool.PlaySound(true, 7);
        Destroy(gameObject);
    }

    void Update()
    {
        if (!bStopGo)
        {
            float deg = Mathf.Abs(transform.localEulerAngles.z);
            // Folds z into 0..180 measured from straight up, e.g. 300 becomes 60; under 90 means
            // the drill is moving upward.
            float checkDeg = (deg > 180) ? Mathf.Abs(deg - 360) : deg;

            // 180 - z mirrors only the vertical motion: 30 becomes 150, turning upward travel into
            // downward with the same x.
            if (((transform.localPosition.y > 400f) && (checkDeg < 90)) ||
                ((transform.localPosition.y < -400f) && (checkDeg > 90)))
            {
                //水平改方向

                transform.localEulerAngles = new Vector3(0,0,180 - Mathf.Abs(transform.localEulerAngles.z));
                FH2Tool.PlayShake(false);
            }
            // A z over 180, e.g. 270, points the up vector right; negating z mirrors only x.
            if (((transform.localPosition.x > 800f) && (deg > 180)) ||
                ((transform.localPosition.x < -800f) && (deg < 180)))
            {
                //垂直改方向
                transform.localEulerAngles = new Vector3(0, 0, transform.localEulerAngles.z * -1);
                FH2Tool.PlayShake(false);
                FH2Tool.PlaySound(true, 6);
            }

            _selfRigidBody.velocity = transform.up * _speed;
        }
        else
        {
            Vector3 curAngle = transform.localEulerAngles;
            curAngle.z += 5;
            transform.localEulerAngles = curAngle;
        }
    }
}
