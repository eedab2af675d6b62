/*
 * Plays light events on a set of child bulbs, stepping through a beat timeline on a coroutine.
 * Awake gathers the bulbs and, when mirroring is on, pairs each bulb in the first half with one in
 * the second half. Play looks up a LightEvent from the shared light data and restarts the
 * coroutine. On each beat the coroutine sends the pattern for every scheduled light to that bulb
 * and to its mirror.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using _gameDef = NotationEditorDef;

public class cs_pachi_light_control : MonoBehaviour
{
    public bool testEnable;
    public string testEventString;
    string testCurrentEventString;
    public bool testReadEventStringOnPlay;
    public cs_pachi_light_bulb[] arLightBulbs;
    public int curLightEventID;
    LightEvent _curLightEvent;
    public bool _mirror;
    Dictionary<int, int> _mirrorTable;
    public int testLightNum;
    public int testBeatNum;
    public float testBeat;
    public bool testLoop;
    public string testNotation;
    public string testPatterns;
    public List<string> testMirrorTable;

    [Range(0.1f, 2.0f)]
    public float testTimeScale = 1.0f;

    #region MonoB API
    void FindBulbs()
    {
        _mirrorTable = new Dictionary<int, int>();
        testMirrorTable = new List<string>();

        // 找到所有子元件 LightBulb
        arLightBulbs = transform.GetComponentsInChildren<cs_pachi_light_bulb>();

        for (int i = 0; i < arLightBulbs.Length; i++)
        {
            arLightBulbs[i].lightControl = this;
        }

        if (_mirror)
        {
            // The pairs split the list in half: with 8 bulbs they run 0 to 4 through 3 to 7, and
            // with 9 bulbs bulb 8 gets no partner. Without mirroring the table stays empty.
            int mirrorLedNum = arLightBulbs.Length / 2;
            for (int i = 0; i < mirrorLedNum; i++)
            {
                _mirrorTable.Add(i, mirrorLedNum + i);
                arLightBulbs[i].bulbID = i;
                arLightBulbs[mirrorLedNum + i].bulbID = mirrorLedNum + i;
                testMirrorTable.Add(i + " => " + (i + mirrorLedNum));
            }
        }
    }
    void Awake()
    {
        FindBulbs();
    }

    // Use this for initialization
    void Start()
    {
        // Starting at -1 lets the first Play with any non-negative event ID pass the repeat check.
        curLightEventID = -1;
    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion

    #region External Methods
    public void Play(int eventID)
    {
        if (curLightEventID == eventID) return;

        // The ID is stored before the lookup, so calling again with the same unknown ID returns
        // early at the check above and the previous event keeps playing.
        curLightEventID = eventID;
        LightEvent event1 = cs_pachi_light_data.instance.GetLightEvent(curLightEventID);

        if (event1 != null)
        {
            _curLightEvent = event1;

            StopAllCoroutines();
            StartCoroutine(DropTheBeat());
        }
        else
        {
            Debug.LogWarning("GetLightEvent null: eventID = " + eventID);
        }
    }
    #endregion

    #region Internal Methods
    IEnumerator DropTheBeat()
    {
        int currentFrameID = 0;
        int lightNum = _curLightEvent.light_num;

        while (true)
        {
            if (_curLightEvent.notation.ContainsKey(currentFrameID))
            {
                // Light IDs index arLightBulbs directly, so light_num must not exceed the bulb
                // count.
                for (int lightID = 0; lightID < lightNum; lightID++)
                {
                    if (_curLightEvent.notation[currentFrameID].ContainsKey(lightID))
                    {
                        uint patternID = _curLightEvent.notation[currentFrameID][lightID];

                        arLightBulbs[lightID].Play(_curLightEvent.patterns[patternID]);

                        // light mirror
                        if (_mirrorTable.ContainsKey(lightID))
                        {
                            arLightBulbs[_mirrorTable[lightID]].Play(_curLightEvent.patterns[patternID]);
                        }
                        else
                        {
                            Debug.LogWarning("missing mirror: " + lightID);
                        }
                    }
                }

            }
            currentFrameID++;
            if (currentFrameID >= _curLightEvent.beat_num)
            {
                if (_curLightEvent.loop)
                {
                    currentFrameID = 0;
                }
                else
                {
                    break;
                }
            }
            // The wait comes after the beat is played, so beat 0 fires at once. With beat_num 4
            // and beat 0.1 s, beats fire at 0, 0.1, 0.2 and 0.3 s, and a looping event returns to
            // beat 0 at 0.4 s. Entries at beats of beat_num or more never play.
            yield return new WaitForSeconds(_curLightEvent.beat);

        }

    }
    #endregion
}
