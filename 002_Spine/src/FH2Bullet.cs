/*
 * Moves a fired bullet on each physics step. With no target it flies along its local up axis at
 * 1600 units per second and mirrors its angle off a ±800 by ±400 local box. With a target it moves
 * straight toward that point at the same speed. Fireinit must run first, because it sets the
 * flags, tag, IDs and skin, and for locked shots the fish and lock point that FixedUpdate reads.
 */
using UnityEngine;

public class FH2Bullet : MonoBehaviour
{
    private bool _bFire = false;
    private bool _bSpeedUp = false;
    private bool _bLock = false;
    private int _betID = 0;
    private long _otherLockTargetFishToken = 0;

    public Transform target;
    private FH2FishBehavior _fishCode;
    private Rigidbody _selfRigidBody;

    public Sprite[] skinNormalOwnIcon    = null;
    public Sprite[] skinNormalOtherIcon  = null;
    public Sprite[] skinAccelerateOwnIcon   = null;
    public Sprite[] skinAccelerateOtherIcon = null;

    private const float WIDTH_SIDE = 800.0f;
    private const float HEIGHT_SIDE = 400.0f;

    private int _seadID = 0;
    private long _bulletID = 0;
    private bool _bOther = false;

    public int GetSeadID     () { return _seadID;     }
    public long GetBulletID  () { return _bulletID;   }
    public bool GetOtherBullet() { return _bOther;     }
    public int GetBetID      () { return _betID;      }
    public long GetOtherLockTargetFishToken() { return _otherLockTargetFishToken; }

    void Start()
    {
        _selfRigidBody = gameObject.GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        // Targets more than 2500 units away are dropped, so the bullet falls back to straight
        // flight.
        if (target != null && Vector3.Distance(transform.position, target.position) > 2500)
        {
            target = null;
        }

        if (_bFire)
        {
            // если нет целей
            if (target == null)
            {
                if (_bLock)
                {
                    // With the plain tag, any fish it touches counts the hit, not only fish whose
                    // lock list holds its target.
                    _bLock = false;
                    gameObject.tag = "bullet";
                }

                if (transform.localPosition.y > HEIGHT_SIDE || transform.localPosition.y < -HEIGHT_SIDE)
                {
                    // Mirrors across a top or bottom edge: a heading of 30 degrees becomes 150,
                    // which reverses the vertical motion.
                    transform.localEulerAngles = new Vector3(0.0f, 0.0f, 180.0f - Mathf.Abs(transform.localEulerAngles.z));
                }
                if (transform.localPosition.x > WIDTH_SIDE || transform.localPosition.x < -WIDTH_SIDE)
                {
                    // Mirrors across a side edge: 30 degrees becomes -30, which reverses the
                    // horizontal motion.
                    transform.localEulerAngles = new Vector3(0.0f, 0.0f, transform.localEulerAngles.z * (-1));
                }

                transform.Translate(Vector3.up * 1600.0f * Time.deltaTime);
                return;
            }

            // A fish that has lost its lock state or left the stage releases the bullet, and the
            // next step takes the straight-flight branch.
            if (!_fishCode.GetLockState() || !_fishCode.CheckFishInStage())
            {
                target = null;
                return;
            }

            transform.localPosition = Vector2.MoveTowards(transform.localPosition,
            FH2Tool.GetPointRotationAngle(target.transform.position, FH2Data.fixPosZ),
            1600.0f * Time.deltaTime);
        }
    }

    public void Stop()
    {
        // Only clears the fire flag, so FixedUpdate then leaves the bullet where it is.
        _bFire = false;
    }

    public void Fireinit(int skinID, int seatID, int betID, bool bSpeedUp = false, bool bLock = false, Transform target = null, bool bOther = false)
    {
        gameObject.tag = bLock ? "bullet(lock)" : "bullet";

        _bulletID = FH2Data.bulletIndex++;
        _seadID = seatID;
        _betID = betID;
        _bLock = bLock;
        this.target = target;
        _bOther = bOther;
        _bFire = true;
        _bSpeedUp = bSpeedUp;

        // Runs after _bSpeedUp and _bOther are set, because the sprite choice depends on both.
        SetSkin(skinID);

        if (_bLock)
        {
            // A locked shot requires a non-null target carrying FH2FishBehavior; the aim then
            // moves to the fish's current lock point if it has one.
            _fishCode = target.GetComponent<FH2FishBehavior>();
            if (_bOther) _otherLockTargetFishToken = _fishCode.GetToken();
            if(_fishCode.GetNowLockPoint() != null)
            {
                this.target = _fishCode.GetNowLockPoint().transform;
            }
        }
    }

    private void SetSkin(int skinID)
    {
        Sprite sp = null;
        if (_bSpeedUp)
        {
            if (_bOther)
            {
                // Out-of-range skin IDs fall back to index 1 for accelerated sprites and to index
                // 0 for normal ones; with a length-3 array, skinID 5 picks element 1.
                sp = (skinID >= skinAccelerateOtherIcon.Length)? skinAccelerateOtherIcon[1]: skinAccelerateOtherIcon[skinID];
            }
            else
            {
                sp = (skinID >= skinAccelerateOwnIcon.Length)? skinAccelerateOwnIcon[1]: skinAccelerateOwnIcon[skinID];
            }
        }
        else
        {
            if (_bOther)
            {
                sp = (skinID >= skinNormalOtherIcon.Length)? skinNormalOtherIcon[0]: skinNormalOtherIcon[skinID];
            }
            else
            {
                sp = (skinID >= skinNormalOwnIcon.Length)? skinNormalOwnIcon[0]: skinNormalOwnIcon[skinID];
            }
        }
        gameObject.GetComponent<SpriteRenderer>().sprite = sp;
    }
}
