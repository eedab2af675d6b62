/*
 * Drives a bonus mini-game laid over the slot reels. On Awake it looks up its named child layers,
 * builds an info panel variant chosen by the table's slot ID, and wires that panel's buttons to
 * the virtual Play, Close and Custom methods that subclasses override. Init shows the panel,
 * switches off side UI and starts a timed auto-skip coroutine; End starts a matching skip
 * coroutine for the closing panel, and the StopSkip methods cancel them by name. Score digits are
 * drawn on children named Anchor/Number0, Number1 and so on, units first, with the shared
 * _scoreBuffer holding the digits. Static helpers cover circle points, click mapping to a 1280 by
 * 800 space and following the mouse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class cs_BonusGameBase : MonoBehaviour
{
    //有九個slot，當玩到bonus時，會有一張背景替換slotGame裡面的九有slot，
    //同時Bonus game特有的function會延此class衍生出來

    public delegate void ShowSlot();
    /// <summary>
    /// Any caller can assign the callback, but only subclasses can read it.
    /// </summary>
    public ShowSlot OnShowSlot { protected get; set; }

    /// <summary>
    /// Holds the last contact passed to SetCollisionPoint, for subclasses to read.
    /// </summary>
    protected ContactPoint _contactPoint;

    /// <summary>
    /// Reused digit buffer that ShowScore and ShowScoreSP fill units first; each call clears it, so
    /// its contents hold only until the next score call.
    /// </summary>
    protected List<int> _scoreBuffer;

    /// <summary>
    /// Set by Play and cleared by End.
    /// </summary>
    protected bool _isStart = false;

    /// <summary>
    /// Child objects found by name in Awake; only _score has the clone suffix applied there.
    /// </summary>
    protected GameObject _score, _foreground, _middle, _background;

    public static int slotNum = 4;

	protected bool _isCreate = false;

    protected int _max_digits = 3 ;  //數字的最大長度

    //任何小遊戲在圖標變成百搭時要把遊戲隱藏。因此宣告變量為外部統一操控
    protected cs_ngui_bonusGame_info _bonusGame_info;

    /// <summary>
    /// Unity runs this once when the object loads, so children named Foreground, Middle, Background
    /// and Score must exist; Find returns null for a missing one and the .gameObject access then
    /// throws.
    /// </summary>
    private void Awake()
    {
        _scoreBuffer = new List<int>();
        _foreground = transform.Find("Foreground").gameObject;
        _middle = transform.Find("Middle").gameObject;
        _background = transform.Find("Background").gameObject;
        _score = transform.Find("Score").gameObject;

        // The current table's bet ID is mapped to a slot ID from the XML data; only the listed IDs
        // get a dedicated info panel subclass, and any other ID falls back to the plain panel.
        var GameID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        var GameXmlID = cs_xml_data.getInstance.getSlotID(GameID);
        if (GameXmlID == 95 || GameXmlID == 107)
            _bonusGame_info = new cs_ngui_bonusGame_info_goldenpig();
        else if (GameXmlID == 103 || GameXmlID == 110)
            _bonusGame_info = new cs_ngui_bonusGame_info_moonrabbit();
        else
            _bonusGame_info = new cs_ngui_bonusGame_info();

        _bonusGame_info.create(DefNguiNameID.BONUSGAME_INFO, true);
        // Panel callbacks point at this instance's virtual methods, so a subclass override of
        // Play, Close or Custom runs when the matching panel button is pressed, and the StopSkip
        // delegates let the panel cancel a pending auto-skip.
        _bonusGame_info.delegatePlay = this.Play;
        _bonusGame_info.delegateClose = this.Close;
        _bonusGame_info.delegateCostom = this.Custom;
        _bonusGame_info.delegateStopSkipPlay = this.StopSkipPlay;
        _bonusGame_info.delegateStopSkipEnd = this.StopSkipEnd;

        // Any of these lookups may yield null; the results are handed to SetInfoStyle unchanged.
        Transform transInfo = transform.Find("NGUI_Info");
        Transform transStartBtn = transform.Find("NGUI_Btn_Start_Bg");
        Transform transCloseBtn = transform.Find("NGUI_Btn_Close_Bg");
        List<Transform> lsTransCostomBtn = new List<Transform>();
        Transform transShareBtn = transform.Find("NGUI_Btn_Share_Bg");

        // Custom buttons are collected in index order from NGUI_Btn_Custom0_Bg upward and the
        // search stops at the first missing index, so with Custom0, Custom1 and Custom3 present
        // only two are collected and Custom3 is never reached.
        int count = 0;
        Transform transCostomBtn;
        do
        {
            transCostomBtn = transform.Find(string.Format("NGUI_Btn_Custom{0}_Bg", count));
            if (transCostomBtn != null)
            {
                lsTransCostomBtn.Add(transCostomBtn);
                count++;
            }
        } while (transCostomBtn != null);

        _bonusGame_info.SetInfoStyle(transInfo, transStartBtn, transCloseBtn, transShareBtn, lsTransCostomBtn);
        _bonusGame_info.SetStartInfo();

        // Gives the score object's digit sprites the (Clone) suffix that the score methods below
        // search for.
        SetCloneSuffix(_score);
    }

    public virtual void Create() { }

    //快滾動塞圖片後有時快滾完會出現canClone的但有時找不到false的原因就是是因為Name重複不是Unique的,故加下面這個method
    //在此弄複製名字是因為SpriteManager會檢查Name 這邊只是要讓UnityEngine.GameObject.Find的時候抓的到
    protected void SetCloneSuffix(GameObject GObj)
    {
        // Appends (Clone) to every PackedSprite under GObj, nested ones included, unless the name
        // already ends with it or equals GObj's own name, so a second call changes nothing.
        PackedSprite[] GObjPackArray = GObj.GetComponentsInChildren<PackedSprite>(); ;
        if (GObjPackArray == null)
        {
            return;
        }
        for (int i = 0; i < GObjPackArray.Length; i++)
        {
            if (!GObjPackArray[i].name.EndsWith("(Clone)"))
            {
                if (!(GObjPackArray[i].name.Equals(GObj.name)))
                {
                    GObjPackArray[i].name = GObjPackArray[i].name + "(Clone)";
                }
            }
        }
    }

    public virtual void Init(int storyID, int playBet, double prize, int[] rewardParams) { } //Helper Game 2
    /// <summary>
    /// The parameters are ignored here, so overrides that need them must read them themselves;
    /// calling base from an override is what makes the panel visible and starts the auto-skip
    /// timer.
    /// </summary>
    public virtual void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        _bonusGame_info.visible = true;
        cs_main.getInstance.getCsAudioM.playBGMusic(4);

        //Bonus Game 中，要強制關閉右邊筆記欄
        cs_main.getInstance.getSideBarMng.ForcedHide();

        //這邊要強制關閉提示框
        HintManager.Switch(false);

        //關閉Activity物件
        cs_main.getInstance.getActivityMng.DestoryActivityUI();

        // Started by name rather than by reference so that StopSkipPlay can cancel it with the
        // same string.
        StartCoroutine("CheckSkipStart");
    }
    /// <summary>
    /// Only logs an error; a game that passes long rewards must override this overload, because it
    /// neither shows the panel nor starts the skip timer.
    /// </summary>
    public virtual void Init(int gameLevel, int gamePlay, long[] rewardParams, int maxContainerNum)
    {
        Debug.LogError("呼叫了 long 版的 bonus game Init 卻沒有 override.");
    }
    /// <summary>
    /// Empty input hooks for subclasses that handle touch, collision or trigger boxes.
    /// </summary>
    public virtual void TouchAction(cs_TouchBoxParam param) { }
    public virtual void CollisionAction(cs_CollisionBoxParam param) { }
    public virtual void TriggerAction(cs_TriggerBoxParam param) { }

    /// <summary>
    /// Hides the highest howManyDigits digits, counting down from the last Number child: with five
    /// children and howManyDigits 2 the loop visits i = 4 and 3. The suffix is taken from the
    /// sprites, so if any PackedSprite below ends in (Clone), every lookup uses it. A request for
    /// more digits than there are children returns without hiding anything.
    /// </summary>
    protected void HideScore(GameObject scoreGObj, int howManyDigits)
    {
        int childCount = scoreGObj.transform.Find("Anchor").childCount;
        string CloneSuffix = string.Empty;
        PackedSprite[] GObjPackArray = scoreGObj.GetComponentsInChildren<PackedSprite>();
        for (int i = 0; i < GObjPackArray.Length; i++)
        {
            if (GObjPackArray[i].name.EndsWith("(Clone)"))
            {
                CloneSuffix = "(Clone)";
            }
        }
        if (howManyDigits > childCount)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("The value is too large, up to the nearest hundred.");
            }
            return;
        }
        for (int i = childCount - 1; i > childCount - howManyDigits - 1; i--)
        {
            scoreGObj.transform.Find("Anchor/Number" + i + CloneSuffix).GetComponentInChildren<PackedSprite>().Hide(true);
        }
    }

    /// <summary>
    /// Plays the named clip on the Anchor's Animation component, then writes the digits through the
    /// two-argument ShowScore.
    /// </summary>
    protected void ShowScore(GameObject scoreGObj, int score, string UnityAnimName)
    {
        scoreGObj.transform.Find("Anchor").GetComponent<Animation>().Play(UnityAnimName);
        ShowScore(scoreGObj, score);
    }

    /// <summary>
    /// Maps a colour name, case ignored, to a block index (yellow 0, gray 1, purple 2); any other
    /// name returns without touching the digits.
    /// </summary>
    protected void SetScoreColorByStr(GameObject scoreGObj, string colorStr)
    {
        colorStr = colorStr.ToLower();
        int transColor;
        if (colorStr.Equals("yellow"))
        {
            transColor = 0;
        }
        else if (colorStr.Equals("gray"))
        {
            transColor = 1;
        }
        else if (colorStr.Equals("purple"))
        {
            transColor = 2;
        }
        else
        {
            return;
        }
        SetScoreColor(scoreGObj, transColor);

    }

    /// <summary>
    /// Recolours each visible digit in place by keeping its value and moving it into the requested
    /// block of ten frames. Frames sit in blocks of ten, one block per colour, so a digit on frame
    /// 23 has value 3 and with transColor 1 is set to frame 13. Hidden digits are skipped, so
    /// digits cleared by ShowScore or HideScore stay hidden.
    /// </summary>
    protected void SetScoreColor(GameObject scoreGObj, int transColor)
    {
        if (scoreGObj == null)
        {
            return;
        }
        // No Anchor child means no digits, so there is nothing to recolour.
        if (scoreGObj.transform.Find("Anchor") == null)
        {
            return;
        }
        int childCount = scoreGObj.transform.Find("Anchor").childCount;
        string CloneSuffix = string.Empty;
        PackedSprite[] GObjPackArray = scoreGObj.GetComponentsInChildren<PackedSprite>();
        for (int i = 0; i < GObjPackArray.Length; i++)
        {
            if (GObjPackArray[i].name.EndsWith("(Clone)"))
            {
                CloneSuffix = "(Clone)";
            }
        }

        for (int i = childCount - 1; i >= 0; i--)
        {
            PackedSprite packSprite = scoreGObj.transform.Find("Anchor/Number" + i + CloneSuffix).GetComponentInChildren<PackedSprite>();
            if (packSprite.IsHidden())
            {
                continue;
            }
            int tempInt;
            if (packSprite.GetCurAnim() != null)
            {
                tempInt = packSprite.GetCurAnim().GetCurPosition() % 10;
            }
            else
            {
                tempInt = 0; //EX.從綠寶石變紅的時候會出現動態畫面有可能壞掉所以給預設為0的畫面
            }
            packSprite.SetFrame(0, tempInt + transColor * 10);
        }
    }

    /// <summary>
    /// scoreGObj的資料結構的assume都必是以多數字的數字GameObject組合而成這個Object的gameObj.name結尾是以Anchor
    /// 0,1,2,3,...
    /// 他的特性是Anchor存在他就必有Number0,1,2等以子物件的方式組成
    /// this will set per digit to point of sprite.
    /// eg score is 2300(int type) and scoreGObj has four child obj and name is Number0,1,2,3,it will correspond with
    /// 0 0 3 2.(int type)
    /// </summary>
    protected void ShowScore(GameObject scoreGObj, int score)
    {

        // Here the clone suffix comes from the score object's own name, while HideScore and
        // SetScoreColor read it from the child sprites.
        _scoreBuffer.Clear();
        var CloneSuffix = string.Empty;
        if (scoreGObj.name.EndsWith("(Clone)"))
        {
            CloneSuffix = "(Clone)";
        }
        int anchorObjCount = scoreGObj.transform.Find("Anchor").childCount;

        int length = 0;
        // Digits are stored units first, so 2300 becomes 0, 0, 3, 2 and a zero score still yields
        // one digit; a negative score skips the loop, leaves the buffer empty and every digit ends
        // up hidden.
        if (score == 0)
        {
            _scoreBuffer.Add(0);
        }
        else
        {
            while (score > 0)
            {
                // The score minus ten times its floor division by ten is the last digit: for 2345
                // that is 2345 - 234*10 = 5.
                _scoreBuffer.Add(score - (Mathf.FloorToInt(score * (1f / 10f)) * 10));
                score = Mathf.FloorToInt(score * (1f / 10f));
                length += 1;
            }
        }

        // A number with more digits than Number children returns before any sprite is touched.
        if (_scoreBuffer.Count > anchorObjCount)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("The value is too large, up to the nearest hundred.");
            }
            return;
        }
        PackedSprite packSprite;
        int colorBegin = -1;
        for (int i = 0; i < _scoreBuffer.Count; i++)
        {
            packSprite = scoreGObj.transform.Find("Anchor/Number" + i + CloneSuffix).GetComponentInChildren<PackedSprite>();
            if (packSprite != null)
            {
                packSprite.Hide(false);
                // The colour block is read once, from Number0's current frame, and reused for
                // every digit: a current frame of 13 gives block 1, so digit 3 plays frame 13 and
                // digit 0 plays frame 10.
                if (colorBegin == -1)
                {
                    if (packSprite.GetCurAnim() != null)
                    {
                        colorBegin = (Mathf.FloorToInt(packSprite.GetCurAnim().GetCurPosition() / 10));
                    }
                    else
                    {
                        colorBegin = 0; //EX.從綠寶石變紅的時候會出現動態畫面有可能壞掉所以給預設為0的畫面
                    }
                }
                packSprite.PlayAnim(0, _scoreBuffer[i] + colorBegin * 10);
            }
        }

        // mask & remove ShowScore unused packSprite
        for (int i = anchorObjCount - 1; i > _scoreBuffer.Count - 1; i--)
        {
            // Digits above the score's length are stopped and hidden, so a shorter score never
            // leaves stale leading digits from a longer one.
            if (scoreGObj.transform.Find("Anchor/Number" + i + CloneSuffix) != null)
            {
                packSprite = scoreGObj.transform.Find("Anchor/Number" + i + CloneSuffix).GetComponentInChildren<PackedSprite>();
                if (packSprite != null)
                {
                    packSprite.StopAnim();
                    packSprite.Hide(true);
                }
            }

        }


        // adjust x-pos of scoreGObj at runtime to make score centered
        packSprite = scoreGObj.transform.Find("Anchor/Number0" + CloneSuffix).GetComponentInChildren<PackedSprite>();
        // Shifts the score object right by half a digit width for each digit after the first: with
        // a 40-wide sprite and four digits, interval is 20 and x becomes 4*20-20 = 60. The x is
        // set absolutely, so repeated calls give the same position.
        if (packSprite != null)
        {
            float packSpriteSize = packSprite.ImageSize.x;
            float interval = (float)packSpriteSize / 2;
            float xPos = (float)_scoreBuffer.Count * interval - interval;
            scoreGObj.transform.localPosition = new Vector3(xPos, scoreGObj.transform.localPosition.y, scoreGObj.transform.localPosition.z);
        }
    }


    /// <summary>
    /// Variant for digits drawn with SpriteRenderer and IconSprite instead of PackedSprite: each
    /// digit's frame is set directly and tinted with winColor. The clip plays only if the Anchor
    /// has an Animation, names are looked up without a clone suffix, and nothing is drawn or
    /// centred unless Number0 has a SpriteRenderer.
    /// </summary>
    protected virtual void ShowScoreSP( GameObject scoreGObj, int score, string UnityAnimName, Color winColor)
    {
        Animation anim = (Animation)scoreGObj.transform.Find("Anchor").GetComponent<Animation>();
        
        if ( anim != null )
            anim.Play( UnityAnimName);


        _scoreBuffer.Clear();
        var CloneSuffix = string.Empty;
        int anchorObjCount = scoreGObj.transform.Find("Anchor").childCount;

        int length = 0;
        if (score == 0)
        {
            _scoreBuffer.Add(0);
        }
        else
        {
            while (score > 0)
            {
                _scoreBuffer.Add(score - (Mathf.FloorToInt(score * (1f / 10f)) * 10));
                score = Mathf.FloorToInt(score * (1f / 10f));
                length += 1;
            }
        }

        if (_scoreBuffer.Count > anchorObjCount)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("The value is too large, up to the nearest hundred.");
            }
            return;
        }

        SpriteRenderer sprRender =  scoreGObj.transform.Find("Anchor/Number0").GetComponentInChildren<SpriteRenderer>();
        if (sprRender != null)
        {
            for (int i = 0; i < _scoreBuffer.Count; i++)
            {
                sprRender = scoreGObj.transform.Find("Anchor/Number" + i + CloneSuffix).GetComponentInChildren<SpriteRenderer>();
                IconSprite packSprite = scoreGObj.transform.Find("Anchor/Number" + i + CloneSuffix).GetComponentInChildren<IconSprite>();
                SpriteRenderer sprRenderItem = scoreGObj.transform.Find("Anchor/Number" + i + CloneSuffix).GetComponentInChildren<SpriteRenderer>();
                if (sprRender != null && packSprite != null)
                {
                    sprRender.gameObject.SetActive(true);
                    sprRender.enabled = true;
                    packSprite.SetFrame(_scoreBuffer[i]);
                    sprRenderItem.color =  winColor;
                }
      
            }

            // Unused high digits only have their renderer disabled, whereas ShowScore also stops
            // and hides them.
            for (int i = anchorObjCount - 1; i > _scoreBuffer.Count - 1; i--)
            {
                if (scoreGObj.transform.Find("Anchor/Number" + i + CloneSuffix) != null)
                {
                    sprRender = scoreGObj.transform.Find("Anchor/Number" + i + CloneSuffix).GetComponentInChildren<SpriteRenderer>();
                    if (sprRender != null)
                    {
                        sprRender.enabled = false;
                    }
                }

            }
            // Centring goes through the virtual SetScoreObjOnCenter, so a subclass can replace the
            // fixed 40-unit digit width.
            SetScoreObjOnCenter(scoreGObj, _scoreBuffer.Count);
        }
    }

    // adjust x-pos of scoreGObj at runtime to make score centered
    public virtual void SetScoreObjOnCenter(GameObject scoreGObj, int scoreLength)
    {
    
        // Unlike ShowScore, the offset is added to the current x, so each call moves the object
        // again: from x = 0 with three digits it goes to 3*20-20 = 40, and a second identical call
        // takes it to 80.
        float packSpriteSize = 40;
        float interval = (float)packSpriteSize / 2;
        float xPos = (float)scoreLength * interval - interval + scoreGObj.transform.localPosition.x;
        scoreGObj.transform.localPosition = new Vector3(xPos, scoreGObj.transform.localPosition.y, scoreGObj.transform.localPosition.z);
    }

    public void SetCollisionPoint(ContactPoint contactPoint)
    {
        _contactPoint = contactPoint;
    }

    /// <summary>
    /// Maps a screen position into a 1280 by 800 space centred on the screen, with the content
    /// taken as letterboxed to a 1.6 aspect ratio. A narrower screen has its usable height cut to
    /// width/1.6 with equal bars above and below; a wider one has its width cut with bars at the
    /// sides. For a 1280 by 960 screen, h becomes 800 and oY 80, so the centre point (640, 480)
    /// maps to (0, 0). z passes through unchanged.
    /// </summary>
    public Vector3 ClickPositionCorrection(Vector3 pos)
    {
        // 畫面解析度修正
        float w = Screen.width, h = Screen.height;
        float oX = 0, oY = 0;
        if ((float)Screen.width / (float)Screen.height < 1.6f)
        {
            h = w / 1.6f;
            oY = (Screen.height - h) / 2;
        }
        else if ((float)Screen.width / (float)Screen.height > 1.6f)
        {
            w = h * 1.6f;
            oX = (Screen.width - w) / 2;
        }

        return new Vector3((pos.x - w / 2 - oX) * (1280.0f / w), (pos.y - h / 2 - oY) * (800.0f / h), pos.z);
    }

    protected virtual void UpdateKanbanInfo() { }//更新即時資訊的函式

    //提示框跳過
    protected virtual IEnumerator CheckSkipStart()
    {
        // Auto-skip fires only when auto spin is on, skip messages are enabled, the flag at index
        // 6 is set and the delay is positive; otherwise the coroutine ends at once and the panel
        // waits for the player.
        if (cs_main.getInstance.getCsGc.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg) //APP端是否要跳過Bonus Game的流程
        {
            if (cs_main.getInstance.getCsGc.isAutoSpinSkip[6] && cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0f)
            {
                yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameStartSkipTime);
                // After the delay this acts as if the player skipped the game: panel hidden,
                // auto-end score saved, End called.
                goSkipStart();
            }
        }
    }
    public virtual System.Collections.IEnumerator CheckSkipEnd()
    {
        // Same gating as CheckSkipStart but with flag index 7 and the end delay; when it fires it
        // clears the info panel instead of ending the game.
        if (cs_main.getInstance.getCsGc.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg)
        {
            if (cs_main.getInstance.getCsGc.isAutoSpinSkip[7] && cs_main.getInstance.getCsGc.BonusGameEndSkipTime > 0f)
            {
                yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameEndSkipTime);
                _bonusGame_info.clearBonusGameInfo();
            }
        }
    }

    public void goSkipStart()
    {
        _bonusGame_info.visible = false;
        // SetAutoEndScore runs before End, so the score is saved before End starts the closing
        // skip timer.
        SetAutoEndScore();
        End();
    }

    public void StopSkipPlay()
    {
        // StopCoroutine with a string only stops coroutines started with that same string, which
        // is why Init and End start them by name.
        StopCoroutine("CheckSkipStart");
    }

    public void StopSkipEnd()
    {
        StopCoroutine("CheckSkipEnd");
    }
    public void skipBonusStart()  // 開啟直接跳過Bonus Game,由此直接入口進入小遊戲
    {
        _bonusGame_info.visible = false;
        // Goes through the panel's delegate, which Awake pointed at this instance's Play, so a
        // subclass override still runs.
        _bonusGame_info.delegatePlay();  // 呼叫Play的function,以進入小遊戲 
    }

    /// <summary>
    /// Base End only clears _isStart and starts CheckSkipEnd; an override must call base to keep
    /// the closing auto-skip.
    /// </summary>
    public virtual void End()
    {
        _isStart = false;
        StartCoroutine("CheckSkipEnd");//離開Bonus Game流程的提示框
    }
    public virtual void Close() { }        // 關閉Bonus Game
    public virtual void Play() { _isStart = true; }      // 點擊Start按鈕
    public virtual void Custom(int i) { }  // 點擊自定義按鈕
    public virtual void Reset() { }        // Reset Bonus Game 相關物件
    public virtual void SetAutoEndScore() { }  //用來保存直接結算後的分數,此分數只用來顯示在右上角的credit中,後面在取用credit時會覆寫掉

    public virtual void EndBonusGame() { } //用來判斷是否關閉button

    /// <param name="pointCenter"> circle center</param>
    /// <param name="fRadius">radius</param>
    /// <param name="fDegrees">degrees</param>
    public static Vector2 GetPointInCircle(Vector2 pointCenter, float fRadius, float fDegrees)
    {
        // Degrees become radians and the radius is taken as its absolute value, so a negative
        // radius gives the same point: centre (0, 0), radius 2 and 90 degrees give about (0, 2).
        float radian = (fDegrees / 180f) * Mathf.PI;

        return new Vector2(pointCenter.x + Mathf.Abs(fRadius) * Mathf.Cos(radian), pointCenter.y + Mathf.Abs(fRadius) * Mathf.Sin(radian));
    }

    /// <summary>
    /// Stops GObj's animation, then destroys the parent if GObj is the Anchor or its parent's name
    /// starts with Anchor, and otherwise destroys GObj itself. GObj must carry an Animation
    /// component and, unless it is named Anchor, must have a parent for the second check.
    /// </summary>
    public virtual void UnityAnimCompleted(GameObject GObj)
    {
        GObj.GetComponent<Animation>().Stop();
        if (GObj.name.Equals("Anchor"))
        {
            Destroy(GObj.transform.parent.gameObject);
        }
        else if (GObj.transform.parent.name.StartsWith("Anchor"))
        {
            Destroy(GObj.transform.parent.gameObject);
        }
        else
        {
            Destroy(GObj);
        }
    }

    /// <summary>
    /// Returns true while the mouse lies on one side of GO's forward direction and false once the
    /// cross product's y turns negative. The mouse is converted with z = 0 and compared with GO's
    /// local position, so both must be in the same space for the test to hold.
    /// </summary>
    public static bool checkForward(Camera cm, GameObject GO)
    {
        bool isReverse = true;   //待機

        Vector3 Jpos = GO.transform.localPosition;
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 MPos = cm.ScreenToWorldPoint(mousePos);
        Vector3 d_MPos = MPos - Jpos;

        if (Vector3.Cross(GO.transform.forward, d_MPos.normalized).y < 0)
        {
            isReverse = false;  //轉向
        }
        return isReverse;
    }

    public static void updateNextPosition(Camera cm, GameObject GO, float delVel)
    {
        Vector3 Npos = GO.transform.localPosition;
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 MPos = cm.ScreenToWorldPoint(mousePos);
        Vector3 d_MPos = MPos - Npos;
        Vector3 des_MPos = Vector3.Normalize(d_MPos);

        // GO moves only while it is more than 10 units from the mouse's world point, so it stops
        // inside that radius. A delVel of -1 snaps it straight to the point; any other value moves
        // it along the unit direction by delVel per second, scaled by Time.deltaTime.
        if (Vector3.Magnitude(d_MPos) > 10)
        {

            if (delVel == -1f)
            {
                GO.transform.localPosition = MPos;
            }
            else
            {
                GO.transform.localPosition += des_MPos * Time.deltaTime * delVel;
            }
        }
    }

    /// <summary>
    /// Same as the three-argument version but limited to one axis chosen by "x" or "y" in either
    /// case; snapping sets the other two coordinates to 0, stepping leaves them unchanged, and any
    /// other string does nothing. The 10-unit check still uses the full 3D distance.
    /// </summary>
    public static void updateNextPosition(Camera cm, GameObject GO, float delVel, string str)
    {
        Vector3 Npos = GO.transform.localPosition;
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 MPos = cm.ScreenToWorldPoint(mousePos);
        Vector3 d_MPos = MPos - Npos;
        Vector3 des_MPos = Vector3.Normalize(d_MPos);
        switch (str)
        {
            case "x":
            case "X":
                if (Vector3.Magnitude(d_MPos) > 10)
                {
                    if (delVel == -1f)
                    {
                        Vector3 xVc = new Vector3(MPos.x, 0, 0);
                        GO.transform.localPosition = xVc;
                    }
                    else
                    {
                        Vector3 xVc = new Vector3(des_MPos.x, 0, 0);
                        GO.transform.localPosition += xVc * Time.deltaTime * delVel;
                    }
                }
                break;
            case "y":
            case "Y":
                if (Vector3.Magnitude(d_MPos) > 10)
                {
                    if (delVel == -1f)
                    {
                        Vector3 xVc = new Vector3(0, MPos.y, 0);
                        GO.transform.localPosition = xVc;
                    }
                    else
                    {
                        Vector3 xVc = new Vector3(0, des_MPos.y, 0);
                        GO.transform.localPosition += xVc * Time.deltaTime * delVel;
                    }
                }
                break;
            default:
                break;
        }
    }
}
