/*
 * Moves one pooled fish along a quadratic Bezier route and handles its hits and removal.
 * NormalFishInit or TideFishInit resets the fish, sets the control points p0, p1 and p2 through
 * one of the SetRoute overloads, and starts GoByTheRoute. GoByTheRoute advances a parameter on
 * each unfrozen frame. At the end of the route it either picks a new route (isLoop) or reports the
 * UID to FishRec. Bullet colliders reach beattack, which counts a hit only when the fort
 * controller recycles the bullet, and then flashes the material built in Start. recycleFish stops
 * the coroutine held in Move and either shrinks the fish with ScaleZero or parks it at x 10000.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tide entry: a fish ID, a count, a speed, three Bezier control points and a seconds value.
/// </summary>
public class FishTideData
{
    public int FishID;
    public Vector2 P0;
    public Vector2 P1;
    public Vector2 P2;
    public int Number;
    public float Speed;
    public float Sec;

    /// <summary>
    /// The arguments arrive as ID, number and speed, then the six point coordinates, with Secon
    /// last.
    /// </summary>
    public FishTideData(int ID, int number, float speed, float p0x, float p0y, float p1x, float p1y, float p2x, float p2y, float Secon)
    {
        FishID = ID;
        Number = number;
        Speed = speed;
        Sec = Secon;
        P0 = new Vector2(p0x, p0y);
        P1 = new Vector2(p1x, p1y);
        P2 = new Vector2(p2x, p2y);
    }
}

public class cs_fishControl : MonoBehaviour
{
    [HideInInspector]
    public int ID;
    /// <summary>
    /// NormalFishInit derives ID from this, for example UID 2100034 / 100000 = 21.
    /// </summary>
    [HideInInspector]
    public int UID;
    /// <summary>
    /// A collider tagged "bullet(lock)" hits only if its bullet's target is in this list.
    /// </summary>
    [HideInInspector]
    public List<Transform> LockTargetList = new List<Transform>();
    [HideInInspector]
    public int Order;
    /// <summary>
    /// Sets the fish's z as 400 - RealOrder * 10, so RealOrder 3 gives z 370.
    /// </summary>
    [HideInInspector]
    public int RealOrder;
    [HideInInspector]
    public bool isLoop;
    /// <summary>
    /// While true, the route parameter does not advance and the animation is stopped.
    /// </summary>
    [HideInInspector]
    public bool Frozen;
    [HideInInspector]
    public bool isSeaTide;
    /// <summary>
    /// Divided by 1000 per second of progress, so a value of 100 finishes a route in about 10
    /// seconds.
    /// </summary>
    [HideInInspector]
    public float speedModfier;

    Vector2 FishPosition;

    /// <summary>
    /// Index i holds the exit zone for a route entering at zone i + 1.
    /// </summary>
    List<List<int>> RouteZone;

    /// <summary>
    /// Blocks beattack while ScaleZero plays; ScaleZero clears it when done.
    /// </summary>
    bool Dead;

    Coroutine Move;

    /// <summary>
    /// Either 0 or 180; it is subtracted from the heading, and 180 also flips the x scale.
    /// </summary>
    float Mirror;

    /// <summary>
    /// Pushes edge zone points outward by this amount.
    /// </summary>
    public float Distance;

    Vector2 p0 = new Vector2(0f, 0f);
    Vector2 p1 = new Vector2(0f, 0f);
    Vector2 p2 = new Vector2(0f, 0f);

    private Renderer[] r;                       // Fish Object에 달려있는 Renderer
    private Material org_m;                     // Fish Object에 있는 Default Material
    private Shader ChangeColor;
    /// <summary>
    /// Hit flash length in seconds, passed to both color coroutines.
    /// </summary>
    private float s = 0.1f;
    /// <summary>
    /// A single copy of the first renderer's material, shared by every filtered renderer during a
    /// flash.
    /// </summary>
    private Material hitm;
	private Color hitColor = Color.gray;

	#region Init

	private void Start()
	{
        r = GetComponentsInChildren<Renderer>();
        List<Renderer> temp = new List<Renderer>();
        foreach (var item in r)
        {
            // Only renderers using one of these two shaders are flashed or restored.
            if(item.material.shader.name == "Spine/Skeleton Tint")
            {
                temp.Add(item);
            }
            else if (item.material.shader.name == "Sprite/Cutout")
            {
                temp.Add(item);
            }
        }
		r = temp.ToArray();
		// Needs at least one matching renderer, because r[0] is read.
		org_m = r[0].material;
        ChangeColor = cs_fishhunter_main.getInstance.FishPrefab.GetComponent<cs_fishSaveShader>().SpineCutOut;
		// Works on a copy, so swapping its shader leaves org_m unchanged.
		hitm = Instantiate(org_m);
        hitm.shader = ChangeColor;
        // Queue 3001 draws just after the default transparent queue, 3000.
        hitm.renderQueue = 3001;
        hitm.SetColor("_Black", hitColor);
    }

    public void NormalFishInit(int nUID, bool bisFrozen)
    {
        UID = nUID;
        ID = UID / 100000;
        Frozen = bisFrozen;
        Order = cs_xml_data.getInstance.getFishData(ID).getOrder;

        isSeaTide = false;
        Dead = false;

        speedModfier = cs_xml_data.getInstance.getFishData(ID).getSpeed;

        // Parks the fish far off-route and clears any scale left by ScaleZero before the first
        // frame of movement.
        FishPosition = new Vector2(10000, 0);
        transform.position = new Vector3(10000, 0, 0);
        transform.localScale = Vector3.one;

        // Gives each normal fish its own swim tempo, from 0.7 to 1.2.
        gameObject.GetComponentInChildren<Animation>()["run"].speed = UnityEngine.Random.Range(0.7f, 1.2f);

        // SetRoute indexes RouteZone, so SetList must run first.
        SetList();
        SetRoute();
        Move = StartCoroutine(GoByTheRoute());
    }

    public void TideFishInit(FishTideData Data, int FishUID, bool bisFrozen, float Speed)
    {
        UID = FishUID;
        ID = Data.FishID;
        Frozen = bisFrozen;
        Order = cs_xml_data.getInstance.getFishData(Data.FishID).getOrder;

        isSeaTide = true;
        Dead = false;

        // Tide fish take their speed from the caller rather than from the fish data.
        speedModfier = Speed;

        FishPosition = new Vector2(10000, 0);
        transform.position = new Vector3(10000, 0, 0);
        transform.localScale = Vector3.one;

        gameObject.GetComponentInChildren<Animation>()["run"].speed = 1f;

        SetRoute(Data.P0, Data.P1, Data.P2);
        Move = StartCoroutine(GoByTheRoute());
    }

    void SetList()
    {
        // Pairs each entry zone with the zone four numbers away, for example entry 1 exits at 5
        // and entry 5 exits at 1.
        RouteZone = new List<List<int>>();

        //RouteZone
        List<int> temp = new List<int>();
        temp.Add(5);
        RouteZone.Add(temp);
        temp = new List<int>();
        temp.Add(6);
        RouteZone.Add(temp);
        temp = new List<int>();
        temp.Add(7);
        RouteZone.Add(temp);
        temp = new List<int>();
        temp.Add(8);
        RouteZone.Add(temp);
        temp = new List<int>();
        temp.Add(1);
        RouteZone.Add(temp);
        temp = new List<int>();
        temp.Add(2);
        RouteZone.Add(temp);
        temp = new List<int>();
        temp.Add(3);
        RouteZone.Add(temp);
        temp = new List<int>();
        temp.Add(4);
        RouteZone.Add(temp);
    }

	#endregion

	// 움직임 조정
	IEnumerator GoByTheRoute()
    {
        float tParam = 0;

        // tParam can step slightly past 1 on the last frame, so the final position is evaluated
        // just beyond p2.
        while (tParam < 1)
        {
            if (!Frozen)
            {
                gameObject.GetComponentInChildren<Animation>().Play();
                tParam += Time.deltaTime * speedModfier / 1000;
                // Quadratic Bezier B(t). For p0 (1355,0), p1 (2000,0), p2 (2645,-400) and t 0.5,
                // this gives 0.25*1355 + 0.5*2000 + 0.25*2645 = 2000 and y = -100.
                FishPosition = Mathf.Pow(1 - tParam, 2) * p0 + 2 * (1 - tParam) * tParam * p1 + Mathf.Pow(tParam, 2) * p2;

                // A point on the p1–p2 segment that the curve's tangent points toward, used as the
                // heading target.
                Vector2 lookPosition = (1 - tParam) * p1 + tParam * p2;

                // The heading is measured from last frame's position, because transform.position
                // is updated only on the next line.
                transform.localEulerAngles = new Vector3(0, 0, GetAngle(new Vector2(transform.position.x, transform.position.y), new Vector2(lookPosition.x, lookPosition.y)) - Mirror);

                transform.position = new Vector3(FishPosition.x, FishPosition.y, 400 - (RealOrder * 10));

                if (Mirror == 180f) transform.localScale = new Vector3(-1f, 1f, 1f);
                else transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                gameObject.GetComponentInChildren<Animation>().Stop();
            }
            // Yields once per frame.
            yield return new WaitForEndOfFrame();
        }

        if (isLoop)
        {
            // Starts a fresh coroutine and stores it in Move, so recycleFish stops the current
            // one; this one then ends.
            SetRoute();
            Move = StartCoroutine(GoByTheRoute());
        }
        else
        {
            cs_fishhunter_main.getInstance.FishRec(UID, isSeaTide);
        }
    }

    IEnumerator ScaleZero()
    {
        float tParam = 1;

        // Keeps a mirrored fish facing the same way while it scales.
        int bMirror = 1;
        if (gameObject.transform.localScale.x < 0)
            bMirror = -1;

        // Grows from 1 to 2 at 4 per second (about 0.25 s), then shrinks from 2 to 0 at 10 per
        // second (about 0.2 s).
        while (tParam < 2)
        {
            tParam += Time.deltaTime * 4;
            transform.localScale = new Vector3(tParam * bMirror, tParam, tParam);
            yield return new WaitForEndOfFrame();
        }
        tParam = 2;
        while (tParam > 0)
        {
            tParam -= Time.deltaTime * 10;
            // Abs covers the last step, where tParam can dip below 0.
            transform.localScale = new Vector3(Mathf.Abs(tParam) * bMirror, Mathf.Abs(tParam), Mathf.Abs(tParam));
            yield return new WaitForEndOfFrame();
        }

        FishPosition = new Vector2(10000, 0);
        transform.position = new Vector3(10000, 0, 0);
        transform.localScale = Vector3.one;

        Dead = false;
    }

    float GetAngle(Vector2 a, Vector2 b)
    {
        // Also covers a equal to b, where the magnitude below would be zero.
        if (a.x == b.x && a.y >= b.y)
            return 0;
        else
        {
            b -= a;
            // The angle between the offset and straight down, from 0 to 180 degrees. Negating it
            // on the left and adding 90 gives 180 for a target to the right, 0 to the left and 270
            // straight up.
            float k = Mathf.Acos(-b.y / b.magnitude) * Mathf.Rad2Deg;

            if (b.x < 0) return -k + 90;
            else return k + 90;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Plain bullets hit any fish they touch.
        if (other.tag == "bullet")
        {
            beattack(other);
        }
        else if(other.tag == "bullet(lock)")
        {
            for (int i = 0; i < LockTargetList.Count; i++)
            {
                if(other.GetComponent<cs_fishhunter_bullet>().target == LockTargetList[i])
                {
                    beattack(other);
                    break;
                }
            }
        }
    }
    public void beattack(Collider other)
    {
        if (!Dead)
        {
            GameObject bullet = other.gameObject;

            cs_bullet_fort _fort = cs_fishhunter_main.getInstance._fortControler;

            // The hit counts only when the fort controller reports that it recycled this bullet.
            if (_fort.RecyclingBulletSuccess(bullet))
            {
                StartCoroutine(ChangeMaterial(s));          // 피격시 컬러 체인지
                StartCoroutine(WaitTime(s));                // 피격 후 원래 Material 복구
                // Reports the bullet's BetID together with this fish's UID.
                cs_fishhunter_main.getInstance.FishBeAttack(bullet.GetComponent<cs_fishhunter_bullet>().BetID, UID);
            }
        }
    }

    public void SetRoute()
    {
        int Select = 0;
        if(ID == 21)
        {
            // Fish 21 enters only from zones 1, 2, 5 or 6, which are the left and right sides.
            int[] num = new int[] { 0, 1, 4, 5 };
            int Index = UnityEngine.Random.Range(0, 4);
            Select = num[Index];
        }
        else if (cs_xml_data.getInstance.getFishData(ID).getBornDirection != "0")
        {
            string BornDirection = cs_xml_data.getInstance.getFishData(ID).getBornDirection;
            if (BornDirection.Contains(","))
            {
                string[] Numbers = BornDirection.Split(',');
                int rv = UnityEngine.Random.Range(0, Numbers.Length);
                // When TryParse fails, Select becomes 0, so the decrement below makes it -1 and
                // the range check picks a random zone instead.
                int.TryParse(Numbers[rv], out Select);
            }
            else
            {
                int.TryParse(BornDirection, out Select);
            }
            // Converts to a 0-based index; for example "3,7" gives index 2 or 6.
            Select--;
            if (Select < 0 || Select >= RouteZone.Count)
                Select = UnityEngine.Random.Range(0, RouteZone.Count);
        }
        else
        {
            Select = UnityEngine.Random.Range(0, RouteZone.Count);
        }

        p0 = GetZonePoint(Select + 1);
        // Zone 0 falls to the default case, which gives a random interior point for the middle
        // control point.
        p1 = GetZonePoint(0);
        p2 = GetZonePoint(RouteZone[Select][0]);

        // Mirrors only fish whose data allows rotation and that travel toward larger x.
        if (cs_xml_data.getInstance.getFishData(ID).getRotate && p2.x - p0.x > 0)
            Mirror = 180f;
        else
            Mirror = 0;
    }

    public void SetRoute(Vector2 vP0, Vector2 vP1, Vector2 vP2)
    {
        // Snaps edge points outward by Distance before shifting.
        vP0 = CheckFishDistance(vP0);
        vP1 = CheckFishDistance(vP1);
        vP2 = CheckFishDistance(vP2);

        // The +2000 offset moves tide coordinates, which are centered on 0, onto the zone space,
        // whose x runs from 1355 to 2645 around 2000.
        p0 = new Vector2(2000 + vP0.x, vP0.y);
        p1 = new Vector2(2000 + vP1.x, vP1.y);
        p2 = new Vector2(2000 + vP2.x, vP2.y);

        bool isMirro;
        if (vP2.x - vP0.x > 0)
            isMirro = true;
        else
            isMirro = false;

        if (cs_xml_data.getInstance.getFishData(ID).getRotate && isMirro)
            Mirror = 180f;
        else
            Mirror = 0;
    }
    /// <summary>
    /// x at or beyond ±640 becomes ±(640 + Distance). y at or above 300 becomes 300 + Distance, and
    /// y at or below -400 becomes -400 - Distance. Interior values are kept; with Distance 100,
    /// (700, 0) becomes (740, 0).
    /// </summary>
    private Vector2 CheckFishDistance(Vector2 Temp)
    {
        var posx = Temp.x;
        var posy = Temp.y;
        if(posx >= 640)
        {
            Temp.x = 640 + Distance;
        }else if(posx <=-640)
        {
            Temp.x = -640 - Distance;
        }

        if (posy >= 300)
        {
            Temp.y = 300 + Distance;
        }
        else if (posy <= -400)
        {
            Temp.y = -400 - Distance;
        }

        return Temp;
    }
    private Vector2 GetZonePoint(int zoneNumber)
    {
        Vector2 Temp;
        // The random values are integers cast to float. Any zone outside 1–8 takes the default
        // branch.
        switch (zoneNumber)
        {
            //left center
            case 1:
                Temp = new Vector2(1355 - Distance, (float)UnityEngine.Random.Range(300, -50));
                break;
            //left bottom
            case 2:
                Temp = new Vector2(1355 - Distance, (float)UnityEngine.Random.Range(-50, -400));
                break;
            //bottom left
            case 3:
                Temp = new Vector2((float)UnityEngine.Random.Range(1355, 1500), -400 - Distance);
                break;
            //bottom right
            case 4:
                Temp = new Vector2((float)UnityEngine.Random.Range(2400, 2645), -400 - Distance);
                break;
            //right bottom
            case 5:
                Temp = new Vector2(2645 + Distance, (float)UnityEngine.Random.Range(-50, -400));
                break;
            //right center
            case 6:
                Temp = new Vector2(2645 + Distance, (float)UnityEngine.Random.Range(300, -50));
                break;
            //top right
            case 7:
                Temp = new Vector2((float)UnityEngine.Random.Range(2000, 2645), 300 + Distance); //GM요구사항에 따라 상단 발생 물고기 출현 위치 조정 (임의의 random 목록 추가)
                break;
            //top left
            case 8:
                Temp = new Vector2((float)UnityEngine.Random.Range(1355, 2000), 300 + Distance);//GM요구사항에 따라 상단 발생 물고기 출현 위치 조정
                break;
            default:
                Temp = new Vector2((float)UnityEngine.Random.Range(1355, 2655), (float)UnityEngine.Random.Range(300, -400));
                break;
        }

        return Temp;
    }

    public void OnClick()
    {
        // Passes this fish's GameObject to the main controller's lock handling.
        cs_fishhunter_main.getInstance.LockFish(this.gameObject);
    }

    // 피격시 컬러체인지
	#region Change Color
	private IEnumerator ChangeMaterial(float s)
    {
        // Every filtered renderer now shares hitm, so the color writes below affect all of them at
        // once.
        for (int i = 0; i < r.Length; i++)
        {
            r[i].sharedMaterial = hitm;
        }
        Color lerpedColor = hitColor;
        // With s 0.1, each of the 15 waits is about 0.0067 s. Each wait still lasts at least a
        // frame.
        float tick = (s / 15f);
        float p = 0;
        for (int i = 0; i < 15; i++)
        {
            yield return new WaitForSeconds(tick);
            for (int j = 0; j < r.Length; j++)
            {
                r[j].sharedMaterial.SetColor("_Black", lerpedColor);
            }

            // Eases from gray toward black with p squared. The last color applied uses p of about
            // 0.87, so it gets about 75% of the way to black.
            lerpedColor = Color.Lerp(hitColor, Color.black, Mathf.Pow(p, 2f));
            p += 0.06666f;
        }
    }
    // 피격 후 원래 Material 복구
    private IEnumerator WaitTime(float s)
    {
        // With s 0.1, restores after 0.2 s.
        yield return new WaitForSeconds(s + 0.1f);

        for (int j = 0; j < r.Length; j++)
        {
            // org_m came from the first renderer, so afterward every filtered renderer uses that
            // one material.
            r[j].material = org_m;
        }
    }
	#endregion

	// 캐릭터 모으기
	#region Recycle Fish
	public void recycleFish(bool DeadForAttack)
    {
        // Move holds the latest route coroutine, including ones restarted by a loop.
        StopCoroutine(Move);
        if (DeadForAttack==true)
        {
            int FishType = cs_xml_data.getInstance.getFishData(ID).getFishSize;
            // Fish of size 3 or 0 get the shrink animation. Other sizes are moved away at once.
            if(FishType==3 || FishType==0){
                gameObject.GetComponentInChildren<Animation>().Stop();
                StartCoroutine(ScaleZero());
                // Set after ScaleZero starts, and cleared by ScaleZero once it finishes, so hits
                // are ignored until then.
                Dead = true;
            }else{

                FishPosition = new Vector2(10000, 0);
                transform.position = new Vector3(10000, 0, 0);

            }
        }
        else
        {
            FishPosition = new Vector2(10000, 0);
            transform.position = new Vector3(10000, 0, 0);
        }
    }
	#endregion
}
