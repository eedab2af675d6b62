/*
 * Moves a fired bullet each physics step. Without a target it flies along transform.up through
 * Rigidbody velocity and reflects its rotation at fixed bounds. With a target it steps straight
 * toward that target. Past wider bounds it is handed back to the fort controller. Fireinit arms it
 * by setting its tag, target, bet and sprite.
 */
using UnityEngine;

public class cs_fishhunter_bullet : MonoBehaviour
{
    public int BulletLevel;     // 총알 레벨
    public int BetID;           // 해당 총알의 BetID
    public bool isFire;         // 발사됬는지 여부
    public float speed;
    public bool _isLock;
    public Transform target;
    private Vector3 _dir;
    private Vector3 _Angel;
    private Rigidbody self_rigid;

    // 버서커 모드 추가를 위한 수정
    public Sprite[] NormalIcon;
    public Sprite[] BerserkIcon;
    private SpriteRenderer SPR;

    void Start()
    {
        self_rigid = this.gameObject.GetComponent<Rigidbody>();
        SPR = this.gameObject.GetComponent<SpriteRenderer>();
    }

    void FixedUpdate()
    {
        // A target more than 2000 units away is dropped, which turns a lock bullet into a plain
        // one below.
        if(target != null && Vector3.Distance(this.transform.position, target.position) > 2000f)
            target = null;

        if (isFire)
        {
            // 추적 대상 없을시 일직선으로 움직이며 화면 끝에서 튕김
            if (target == null)
            {
                if (_isLock)
                {
                    _isLock = false;
                    // Plain "bullet" tagged colliders are accepted by any fish.
                    gameObject.tag = "bullet";
                }

                if (this.transform.localPosition.y > 320f || this.transform.localPosition.y < -390f)
                {
                    // Reflects off the top or bottom, for example z 30 becomes 150.
                    this.transform.localEulerAngles = new Vector3(0, 0, 180f - Mathf.Abs(this.transform.localEulerAngles.z));
                }
                if (this.transform.localPosition.x > 640f || this.transform.localPosition.x < -640f)
                {
                    // Reflects off the sides by negating z.
                    this.transform.localEulerAngles = new Vector3(0, 0, (this.transform.localEulerAngles.z) * -1f);
                }
                _dir = this.transform.up;
                self_rigid.velocity = _dir * speed;
            }
            else
            {
                // Moves the position directly; velocity is not set on this path.
                this.transform.position = Vector3.MoveTowards(this.transform.position, target.position, speed * Time.deltaTime);
            }

            // 화면 밖으로 나간 총알 회수
            if (this.transform.localPosition.y > 420f || this.transform.localPosition.y < -490f
                || this.transform.localPosition.x > 740f || this.transform.localPosition.x < -740f)
            {
                // The recycle bounds sit 100 units outside the bounce bounds.
                cs_fishhunter_main.getInstance._fortControler.RecyclingBulletSuccess(this.gameObject);
            }
        }
        else
        {
            self_rigid.velocity = _dir * 0f;
        }
    }
    public void Fireinit(int Level, int betID , bool isLock = false , bool isBerserk = false,Transform target = null)
    {
        // These tags must match the ones checked in cs_fishControl.OnTriggerEnter.
        if (isLock)
            gameObject.tag = "bullet(lock)";
        else
            gameObject.tag = "bullet";

        _isLock = isLock;
        this.target = target;
        _Angel = this.transform.localEulerAngles;
        _dir = this.transform.up;

        BetID = betID;
        isFire = true;
        BulletLevel = Level;

        // 버서커 모드 추가를 위한 수정
        if (isBerserk == true)
            SPR.sprite = BerserkIcon[BulletLevel];
        else
            SPR.sprite = NormalIcon[BulletLevel];
    }
}
