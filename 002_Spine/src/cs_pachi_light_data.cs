/*
 * Builds and holds the light events used by the pachislot light control, parsed from the pachislot
 * light settings in the XML data. The single shared instance is created on first access. Init
 * turns each settings row into a LightEvent keyed by that row's table key, and GetLightEvent then
 * serves lookups, returning null for an unknown ID. The two static methods parse the notation and
 * pattern strings; the control's beat coroutine reads the results as beat to light to pattern ID,
 * and as pattern ID to Pattern.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cs_pachi_light_data {
    bool _initialized;

    Dictionary<int, LightEvent> _lightEventPool;


    private cs_pachi_light_data() {
        _lightEventPool = new Dictionary<int, LightEvent>();
    }
    
    static cs_pachi_light_data _instance;
    public static cs_pachi_light_data instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new cs_pachi_light_data();
            }
            return _instance;
        }
    }

    public void Init()
    {
        // Init fills the pool once; after Destroy clears it, calling Init again refills it.
        if (_initialized) return;
        _initialized = true;

        var LightSettingTable = cs_xml_data.getInstance.getAllPachislotLightSetting();

        foreach (KeyValuePair<int, cs_pachislot_light_data_xml> lightSetting in LightSettingTable)
        {
            LightEvent lightEvent = new LightEvent();
            lightEvent.id = lightSetting.Value.ID;
            lightEvent.light_num = lightSetting.Value.LIGHT_NUM;
            lightEvent.beat_num = lightSetting.Value.BEAT_NUM;
            lightEvent.beat = lightSetting.Value.BEAT;
            // Only a LOOP value of exactly 1 makes the event repeat; any other value plays it
            // once.
            lightEvent.loop = lightSetting.Value.LOOP == 1 ? true : false;

            lightEvent.notation = ParseNotation(lightSetting.Value.NOTATION);
            lightEvent.patterns = ParsePattern(lightSetting.Value.PATTERN);

            _lightEventPool.Add(lightSetting.Key, lightEvent);

        }
    }

    public void Destroy()
    {
        _lightEventPool.Clear();
        _initialized = false;
    }


    public LightEvent GetLightEvent(int eventID)
    {
        if (_lightEventPool.ContainsKey(eventID))
        {
            return _lightEventPool[eventID];
        }
        return null;
    }


    /// <summary>
    /// Each ';' segment is one light, and its index becomes the light ID. Inside a segment, '|'
    /// separates runs written as start:p,p,..., where each pattern ID lands on the next beat from
    /// start. For example, "0:1,2|5:3;2:0" gives beat 0 with light 0 on pattern 1, beat 1 with
    /// light 0 on pattern 2, beat 5 with light 0 on pattern 3, and beat 2 with light 1 on pattern
    /// 0.
    /// </summary>
    public static Dictionary<int, Dictionary<int, uint>> ParseNotation(string notationFull)
    {
        if (string.IsNullOrEmpty(notationFull))
        {
            Debug.LogWarning("invalid notation");
        }

        Dictionary<int, Dictionary<int, uint>> result = new Dictionary<int, Dictionary<int, uint>>();

        string[] sepFrames = notationFull.Split(";".ToCharArray());
        bool bSucceed;

        for (int frameID = 0; frameID < sepFrames.Length; frameID++)
        {
            string[] sepOnePatternList = sepFrames[frameID].Split("|".ToCharArray());

            for (int patternListInd = 0; patternListInd < sepOnePatternList.Length; patternListInd++)
            {
                // Runs without a colon, such as an empty segment, are skipped.
                if (!sepOnePatternList[patternListInd].Contains(":"))
                {
                    continue;
                }

                string[] sepOnePattern = sepOnePatternList[patternListInd].Split(",".ToCharArray());

                int startingFrameID;
                bSucceed = Int32.TryParse(sepOnePattern[0].Remove(sepOnePattern[0].IndexOf(":")), out startingFrameID);
                if (!bSucceed)
                {
                    Debug.LogError("startFrame malformed");
                    continue;
                }

                sepOnePattern[0] = sepOnePattern[0].Substring(sepOnePattern[0].IndexOf(":") + 1);

                for (int frameActionInd = 0; frameActionInd < sepOnePattern.Length; frameActionInd++)
                {
                    // Empty or non-numeric entries are skipped but still use up a beat, so
                    // "0:1,,3" puts pattern 1 on beat 0 and pattern 3 on beat 2.
                    if (string.IsNullOrEmpty(sepOnePattern[frameActionInd]))
                        continue;

                    uint patternInd;
                    bSucceed = UInt32.TryParse(sepOnePattern[frameActionInd], out patternInd);
                    if (!bSucceed)
                        continue;

                    if (!result.ContainsKey(startingFrameID + frameActionInd))
                    {
                        result.Add(startingFrameID + frameActionInd, new Dictionary<int, uint>());
                    }
                    // If two runs give the same light a pattern on the same beat, Add throws.
                    result[startingFrameID + frameActionInd].Add(frameID, patternInd);

                }
            }
        }

        return result;
    }

    /// <summary>
    /// Patterns are separated by ';' with empty entries dropped, and each pattern's position
    /// becomes its pattern ID. Fields are comma-separated: note type and color come first. Then
    /// OnOff takes alpha, time to max, time to keep, time to min and offset; On takes alpha and
    /// time to max; Off takes alpha and time to min; FromTo takes nothing more.
    /// </summary>
    public static Dictionary<uint, Pattern> ParsePattern(string patternFull)
    {
        Dictionary<uint, Pattern> result = new Dictionary<uint, Pattern>();

        string[] patternsParam = patternFull.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

        for (uint currentIndex = 0; currentIndex < patternsParam.Length; currentIndex++)
        {
            float fAlpha = 0;
            float fTimeToMax = 0;
            float fTimeToKeep = 0;
            float fTimeToMin = 0;
	        float fOffset = 0;

            string[] onePatternParam = patternsParam[currentIndex].Split(",".ToCharArray());

            Pattern pattern = new Pattern();

            if (onePatternParam.Length > 0)
            {
                // A note type that fails to parse comes out as 0, which is NoteType_OnOff.
                Int32.TryParse(onePatternParam[0], out pattern.nNoteType);
            }
            if (onePatternParam.Length > 1)
            {
                UInt32.TryParse(onePatternParam[1], out pattern.nColor);
            }

            if (pattern.nNoteType == NotationEditorDef.NoteType_OnOff)
            {
                if (onePatternParam.Length > 2)
                {
                    Single.TryParse(onePatternParam[2], out fAlpha);
                }
                if (onePatternParam.Length > 3)
                {
                    Single.TryParse(onePatternParam[3], out fTimeToMax);
                }
                if (onePatternParam.Length > 4)
                {
                    Single.TryParse(onePatternParam[4], out fTimeToKeep);
                }
                if (onePatternParam.Length > 5)
                {
                    Single.TryParse(onePatternParam[5], out fTimeToMin);
                }
                if (onePatternParam.Length > 6)
                {
                    Single.TryParse(onePatternParam[6], out fOffset);
                }
            }
            else if (pattern.nNoteType == NotationEditorDef.NoteType_On)
            {
                if (onePatternParam.Length > 2)
                {
                    Single.TryParse(onePatternParam[2], out fAlpha);
                }
                if (onePatternParam.Length > 3)
                {
                    Single.TryParse(onePatternParam[3], out fTimeToMax);
                }
            }
            else if (pattern.nNoteType == NotationEditorDef.NoteType_Off)
            {
                if (onePatternParam.Length > 2)
                {
                    Single.TryParse(onePatternParam[2], out fAlpha);
                }
                if (onePatternParam.Length > 3)
                {
                    Single.TryParse(onePatternParam[3], out fTimeToMin);
                }
            }
            else if (pattern.nNoteType == NotationEditorDef.NoteType_FromTo)
            {
            }

            // Fields a type does not read, and values that fail to parse, end up 0 here rather
            // than the Pattern class defaults. For example, "1,5,0.8,0.2" gives an On pattern with
            // alpha 0.8, time to max 0.2, and time to keep and time to min of 0.
            pattern.fAlpha = fAlpha;
            pattern.fTimeToMax = fTimeToMax;
            pattern.fTimeToKeep = fTimeToKeep;
            pattern.fTimeToMin = fTimeToMin;
	    pattern.fOffset = fOffset;

            result.Add(currentIndex, pattern);


        }

        return result;
    }
}
