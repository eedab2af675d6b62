/*
 * Runs the player's cannon: it shows one of three fort levels, aims it at the mouse hit point or a
 * locked fish, and pools bullets and net effects. Each frame Update turns a click or auto mode
 * into a CallShoot request on the main controller and sets shoot, so no new request goes out until
 * the cooldown clears it. ShootBullet then takes a pooled bullet, puts it at the muzzle and starts
 * it. Once shooted is true, Update counts up to AttackSpeed and clears both flags. ChangeFort must
 * run before any aiming or shooting, because _curret_fort starts at -1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using TcpNet;

public class cs_fortControl : MonoBehaviour, cs_bullet_fort
{
    Ray mouseRay1;
    RaycastHit rayHit;
    /// <summary>
    /// Last aim point, kept between frames so that a missed raycast reuses the previous point.
    /// </summary>
    float posX;
    float posY;
    /// <summary>
    /// Cooldown in seconds, recomputed every frame; for example an interval of 800 ms gives 0.8 s,
    /// or 0.4 s in berserk.
    /// </summary>
    float AttackSpeed;
    float _fireSpeed;

    /// <summary>
    /// Five net effects reused in turn by NetShowThenRecycling.
    /// </summary>
    List<GameObject> NetPool = new List<GameObject>();
    /// <summary>
    /// Idle bullets; an empty queue blocks every shoot request.
    /// </summary>
    Queue<GameObject> _BulletPool = new Queue<GameObject>();

    public bool isLock;
    public bool isBerserk;
    private float CD_timer;

    public bool shoot;
    public bool shooted;
    public bool click;
    public bool auto;
    public bool Pause;
    /// <summary>
    /// Set after a click selects a fish, so holding the button does not select again; cleared on
    /// mouse-up.
    /// </summary>
    bool once;
    int nowNet;

    /// <summary>
    /// Index 0–2 of the visible fort level, -1 until ChangeFort.
    /// </summary>
    int _curret_fort;
    Transform[] Fort;
    Transform[] Muzzle;
    Animation[] Fort_Ani;
    Transform _Bullet;
    Transform _Net;
    Transform _FortLayer;
    Transform _target;

    void Awake()
    {
        _Bullet = GameObject.Find("FortLayer_Camera/FortLayer/Bullet").transform;
        _Net = GameObject.Find("FortLayer_Camera/FortLayer/Net").transform;
        _FortLayer = GameObject.Find("FortLayer_Camera/FortLayer").transform;
    }

    void Start()
    {
        GameObject temp = (GameObject)GameObject.Instantiate(cs_fishhunter_main.getInstance.FortPrefab, _FortLayer);
        Fort = new Transform[3];
        Muzzle = new Transform[3];
        Fort_Ani = new Animation[3];
        for (int i = 0; i < 3; i++)
        {
            Fort[i] = temp.transform.Find(string.Format("FortLevel{0}", i + 1));
            // Includes inactive children; if several are named Muzzle, the last one found wins.
            foreach (var p in Fort[i].GetComponentsInChildren<Transform>(true))
            {
                if (p.name == "Muzzle")
                {
                    Muzzle[i] = p;
                }
            }
            Fort_Ani[i] = Fort[i].GetComponentInChildren<Animation>();
        }
        isLock = false;
        isBerserk = false;
        auto = false;
        once = false;
        CD_timer = 0f;
        shoot = false;
        shooted = false;
        _curret_fort = -1;
        _fireSpeed = 1f;

        // At most 16 bullets can be in flight at once.
        CreatBulletPool(16);
        CreatNetPool(5);
    }



    void Update()
    {
        if (isBerserk) AttackSpeed = _fireSpeed / 2;
        else AttackSpeed = _fireSpeed;
        if (click && !Pause)
        {
            if (isLock || isBerserk)
            {
                // In lock or berserk mode, a click on a fish selects it instead of firing that
                // frame.
                if (GetFish())
                    once = true;
                else
                {
                    if (_target == null) GetPos();
                    else GetFishPos();
                    // The auto check is here because auto shots are requested by the block below,
                    // even without a click.
                    if (shoot == false && auto == false && _BulletPool.Count > 0)
                    {
                        shoot = true;
                        cs_fishhunter_main.getInstance.CallShoot();
                    }
                }
            }
            else
            {
                GetPos();
                if (auto == false && shoot == false && _BulletPool.Count > 0)
                {
                    shoot = true;
                    cs_fishhunter_main.getInstance.CallShoot();
                }
            }
        }
        if (auto == true && shoot == false && Pause == false && _BulletPool.Count > 0)
        {
            if (isLock || isBerserk)
            {
                // With no target this keeps the last angle and still fires.
                if (_target != null) GetFishPos();
            }
            shoot = true;
            cs_fishhunter_main.getInstance.CallShoot();
        }
        if (shooted == true)
        {
            CD_timer += Time.deltaTime;
            if (CD_timer >= AttackSpeed)
            {
                shoot = false;
                shooted = false;
                CD_timer = 0f;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            click = false;
            once = false;
        }
    }


    /// <summary>
    /// Raycast reaches 2000 units. Y is clamped at -275 so the cannon cannot turn toward points
    /// below that.
    /// </summary>
    void GetPos()
    {
        mouseRay1 = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(mouseRay1, out rayHit, 2000f))
        {
            Debug.DrawLine(mouseRay1.origin, rayHit.point, Color.red);
            posX = rayHit.point.x;
            posY = rayHit.point.y;
        }
        if (posY < -275f) posY = -275f;
        Fort[_curret_fort].localEulerAngles = new Vector3(0f, 0f,
            GetAngle(new Vector2(Fort[_curret_fort].position.x, Fort[_curret_fort].position.y), new Vector2(posX, posY)));
    }
    void GetFishPos()
    {
        posX = _target.position.x;
        posY = _target.position.y;
        Fort[_curret_fort].localEulerAngles = new Vector3(0f, 0f,
            GetAngle(new Vector2(Fort[_curret_fort].position.x, Fort[_curret_fort].position.y), new Vector2(posX, posY)));
    }
    /// <summary>
    /// Returns true only when once is false and the ray hits a "fish"-tagged collider that has
    /// cs_fishControl or cs_triggerinchild; that component's OnClick is called.
    /// </summary>
    bool GetFish()
    {
        mouseRay1 = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(mouseRay1, out rayHit, 2000f) && once == false)
        {
            if (rayHit.collider.tag == "fish")
            {
                cs_fishControl Click_Fish = rayHit.collider.gameObject.GetComponent<cs_fishControl>();
                if (Click_Fish != null) Click_Fish.OnClick();
                else
                {
                    cs_triggerinchild trigger = rayHit.collider.gameObject.GetComponent<cs_triggerinchild>();
                    if (trigger != null) trigger.OnClick();
                    else
                        return false;
                }
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Z rotation in degrees that turns the fort's up axis from a toward b. For b-a=(0,1):
    /// acos(-1)=180°, minus 180 gives 0. For (1,0): 90-180 gives -90. For (-1,0) the result is
    /// negated to 90. When b is level with a or straight below it, the method returns 0, which also
    /// avoids a zero magnitude.
    /// </summary>
    private float GetAngle(Vector2 a, Vector2 b)
    {
        if (a.x == b.x && a.y >= b.y) return 0;
        b -= a;
        float angle = Mathf.Acos(-b.y / b.magnitude) * Mathf.Rad2Deg - 180;
        return b.x < 0 ? -angle : angle;
    }
    public void Shoot(GameObject bullet_obj)
    {
        bullet_obj.transform.position = Muzzle[_curret_fort].position;
        bullet_obj.transform.rotation = Fort[_curret_fort].rotation;

        Fort_Ani[_curret_fort].Stop();
        // For example, _curret_fort 1 plays "level2_atk"; Stop restarts the clip if it is already
        // playing.
        Fort_Ani[_curret_fort].Play("level" + (_curret_fort + 1) + "_atk");
    }
    /// <summary>
    /// getBetIcon is 1-based, and interval is in milliseconds. The speed is updated on every call,
    /// but the fort is swapped only when the level changes: other levels are parked at x 10000, the
    /// chosen one sits at (0,-335,0) with its rotation reset.
    /// </summary>
    public void ChangeFort(cs_fishhunter_fort_data_xml fortdata)
    {
        int id = fortdata.getBetIcon - 1;
        _fireSpeed = fortdata.getInterval / 1000f;
        if (_curret_fort != id)
        {
            _curret_fort = id;
            for (int i = 0; i < Fort.Length; i++)
            {
                if (i != _curret_fort) Fort[i].localPosition = new Vector3(10000, 0, 0);
                else Fort[i].localPosition = new Vector3(0, -335, 0);
            }
            Fort[_curret_fort].localEulerAngles = new Vector3(0, 0, 0);
            Fort_Ani[_curret_fort].Stop();
            Fort_Ani[_curret_fort].Play("ready");
        }
    }

    public void CreatBulletPool(int BulletMax)
    {
        for (int i = 0; i < BulletMax; i++)
        {
            GameObject temp = (GameObject)GameObject.Instantiate(cs_fishhunter_main.getInstance.BulletPrefab, _Bullet);
            temp.transform.localPosition = new Vector3(10000f, 0f, 0f);
            temp.name = "Bullet_" + i;
            cs_fishhunter_bullet bullet = temp.GetComponent<cs_fishhunter_bullet>();
            bullet.isFire = false;
            _BulletPool.Enqueue(temp);
        }
    }

    /// <summary>
    /// Does nothing when the pool is empty. Lock and berserk shots carry _target and the main
    /// controller's berserk flag.
    /// </summary>
    public void ShootBullet(int betID)
    {
        if (_BulletPool.Count > 0)
        {
            GameObject temp = _BulletPool.Dequeue();
            cs_fishhunter_bullet bullet = temp.GetComponent<cs_fishhunter_bullet>();
            Shoot(temp);
            if (isLock || isBerserk)
                bullet.Fireinit(_curret_fort, betID, true, cs_fishhunter_main.getInstance.isBerserkUsing, _target);
            else
                bullet.Fireinit(_curret_fort, betID, false, false, null);
        }
    }
    public bool RecyclingBulletSuccess(GameObject Bullet)
    {
        // Stops the same bullet from being queued twice, and reports the duplicate as false.
        if (_BulletPool.Contains(Bullet)) return false;

        _BulletPool.Enqueue(Bullet);
        // The coroutine runs up to its first yield at once, so the net copies the bullet's
        // position before the next line parks the bullet.
        StartCoroutine(NetShowThenRecycling(Bullet));
        Bullet.transform.localPosition = new Vector3(10000f, 0f, 0f);
        Bullet.GetComponent<cs_fishhunter_bullet>().isFire = false;
        return true;
    }

    /// <summary>
    /// The count must match the wrap at 5 in NetShowThenRecycling.
    /// </summary>
    public void CreatNetPool(int number)
    {
        for (int i = 0; i < number; i++)
        {
            GameObject temp = (GameObject)GameObject.Instantiate(cs_fishhunter_main.getInstance.NetPrefab, _Net);
            temp.transform.localPosition = new Vector3(10000f, 0f, 0f);
            NetPool.Add(temp);
        }
    }
    IEnumerator NetShowThenRecycling(GameObject Bullet)
    {
        // The counter advances before use, so the first net shown is index 1. The sixth recycle
        // reuses an earlier net.
        nowNet++;
        if (nowNet >= 5) nowNet = 0;
        GameObject Net_obj = NetPool[nowNet];
        int bulletLevel = Bullet.GetComponent<cs_fishhunter_bullet>().BulletLevel;
        // The net frame matches the bullet level.
        Net_obj.GetComponent<IconSprite>().SetFrame(bulletLevel);
        Net_obj.transform.localPosition = Bullet.transform.localPosition;
        Net_obj.GetComponent<Animator>().Play("net_ani");
        yield return new WaitForSeconds(0.5f);
        Net_obj.transform.localPosition = new Vector3(10000f, 0f, 0f);
    }

    public void SetTarget(Transform Target)
    {
        // Passing null clears the lock, so aiming falls back to the mouse.
        _target = Target;
    }
}
