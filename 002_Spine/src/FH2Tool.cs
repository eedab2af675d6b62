/*
 * Static helpers shared by the weapon and menu code. They cover factories that wrap values in a
 * fresh FH2EventData, conversions between the world camera's sprite layer and the fort layer or
 * NGUI space, touch picking, screen shake, sound by number, a money check, and logging gated by
 * FH2Def.LOG_STATE. The camera and shake-tool fields are shared static state and must be assigned
 * before the methods that use them run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class FH2Tool
{
    public const int AUTO_ALLOW_SHOOT_NUMBER = 200;   // shots an auto weapon needs money for

    public static Camera nguiCamera;
    public static Camera worldCamera = null;

    public static ShakeTool shakeTool;
    public static ShakeTool shakeToolInBg;

    /// <summary>
    /// Each overload fills one argument slot (two for the vector pair) of a new event data object
    /// and leaves the others at their defaults.
    /// </summary>
    public static FH2EventStruct.FH2EventData CreatFishMasterData(GameObject gameObj)
    {
        FH2EventStruct.FH2EventData FH2MasterData = new FH2EventStruct.FH2EventData();
        FH2MasterData.argGameObj1 = gameObj;
        return FH2MasterData;
    }

    public static FH2EventStruct.FH2EventData CreatFishMasterData(string str)
    {
        FH2EventStruct.FH2EventData FH2MasterData = new FH2EventStruct.FH2EventData();
        FH2MasterData.argStr1 = str;
        return FH2MasterData;
    }

    public static FH2EventStruct.FH2EventData CreatFishMasterData(int integer)
    {
        FH2EventStruct.FH2EventData FH2MasterData = new FH2EventStruct.FH2EventData();
        FH2MasterData.argInt1 = integer;
        return FH2MasterData;
    }

    public static FH2EventStruct.FH2EventData CreatFishMasterData(Vector3 v1, Vector3 v2)
    {
        FH2EventStruct.FH2EventData FH2MasterData = new FH2EventStruct.FH2EventData();
        FH2MasterData.argVector1 = v1;
        FH2MasterData.argVector2 = v2;
        return FH2MasterData;
    }

    public static FH2EventStruct.FH2EventData CreatFishMasterData(bool bValue)
    {
        FH2EventStruct.FH2EventData FH2MasterData = new FH2EventStruct.FH2EventData();
        FH2MasterData.argBool1 = bValue;
        return FH2MasterData;
    }

    public static FH2EventStruct.FH2EventData CreatFishMasterData(long bValue)
    {
        FH2EventStruct.FH2EventData FH2MasterData = new FH2EventStruct.FH2EventData();
        FH2MasterData.argLong1 = bValue;
        return FH2MasterData;
    }

    public static Vector3 SpritePosConverNGUIPos(Vector3 spritePos)
    {
        // Goes from world to viewport through the world camera, then back out through the NGUI
        // camera, so both cameras must be set.
        Vector3 screenPos = worldCamera.WorldToViewportPoint(spritePos);
        Vector3 screenWorldPos = nguiCamera.ViewportToWorldPoint(screenPos);
        screenWorldPos.z = 0;
        return screenWorldPos;
    }

    public static bool CheckBulletShoot(long checkBulletID)
    {
        bool bResult = false;
        Queue<long> q = FH2Data.bulletQueue;
        // Scans the whole queue without stopping at a match; an empty queue gives false.
        foreach (long bulletID in q)
        {
            if (checkBulletID == bulletID)
            {
                bResult = true;
            }
        }

        return bResult;
    }

    public static Vector3 FishStartPoint(FH2EventStruct.MapDataStruct mapData)
    {
        // Only the first path ID of the map data is used.
        return FH2Data.PathDataGroup.GetPathHead(mapData.GetPathID()[0]);
    }

    /// <summary>
    /// 取得轉轉後的位置向量
    /// </summary>
    public static Vector3 GetPointRotationAngle(Vector3 point, int angle)
    {
        if (angle == 0)
        {
            return point;
        }

        // Counterclockwise rotation about z by degrees, with z unchanged; e.g. (1, 0) at 90 gives
        // (0, 1) up to float error.
        var theta = angle*Mathf.PI/180;
        var newVec = new Vector3(point.x*Mathf.Cos(theta) - point.y*Mathf.Sin(theta),
            point.x*Mathf.Sin(theta) + point.y*Mathf.Cos(theta),
            point.z);

        return newVec;
    }

    /// <summary>
    /// 將3加的座標 轉換成 2d
    /// </summary>
    public static Vector3 Convert3DTo2D(Vector3 v3)
    {
        return new Vector3(v3.x, v3.y, 0);
    }

    /// <summary>
    /// 將 原先的圖片座標值 轉換成 砲台層的座標值
    /// </summary>
    public static Vector3 ConvertSpriteLayerToFortLayer(Vector3 v3)
    {

        var farClipPlane = worldCamera.farClipPlane;
        // Example: a far plane of 3000 on a 1920x1080 screen gives k = 1687.5, and a point at z
        // 3375 is then scaled by 0.5.
        var k = farClipPlane*FH2Data.ScreenHeight/FH2Data.ScreenWidth; //映像比

        // A depth of zero or below falls back to k, giving a scale of 1.
        var correctWide = v3.z <= 0 ? k : v3.z;
        var ratioMoveWidth = k/correctWide;

        var newVecpos = ratioMoveWidth*v3;
        newVecpos.z = 0;
        return newVecpos;
    }

    /// <summary>
    /// 砲台層座標轉換成圖片層
    /// </summary>
    public static Vector3 ConvertFortLayerToSpriteLayer(Vector3 v3)
    {
        // The scale is depth / 1500, e.g. z 3000 doubles the vector; a depth of zero or below
        // scales by 1.
        var correctWide = v3.z <= 0 ? 1500 : v3.z;
        var ratioMoveWidth = correctWide/1500;

        var newVecpos = ratioMoveWidth*v3;
        newVecpos.z = 0;
        return newVecpos;
    }

    /// <summary>
    /// 修正圖層座標向量為 砲台層版本
    /// </summary>
    public static float FixSpriteLayerToFortLayer(float Position_Z)
    {
        var correctWide = Position_Z <= 0 ? 1500 : Position_Z;
        // Returns only the factor 1500 / depth, e.g. 0.5 at 3000, or 1 for a depth of zero or
        // below.
        var ratioMoveWidth = 1500/correctWide;

        return ratioMoveWidth;
    }

    public static Vector2 GetTouchPoint()
    {
        var ray = worldCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitInfo;

        var touchPointX = 0f;
        var touchPointY = 0f;
        // A miss leaves the point at (0, 0).
        if (Physics.Raycast(ray, out hitInfo, 3500, LayerMask.GetMask("FishHunterFortLayer")))
        {
            //     hitInfo.point = realtime world position
            touchPointX = hitInfo.point.x;
            touchPointY = hitInfo.point.y;
        }
        //觸控點 Y 最低限制為 -250
        if(touchPointY < -250)
            touchPointY = -250;

        // The fort-layer point takes upBoard's depth, is rotated by FH2Data.fixPosZ degrees, and
        // loses z in the Vector2 return.
        return GetPointRotationAngle(
            ConvertSpriteLayerToFortLayer(new Vector3(touchPointX, touchPointY, FH2Data.upBoard.transform.localPosition.z)), FH2Data.fixPosZ);
    }

    /// <summary>
    /// fh2震動
    /// </summary>
    public static void PlayShake(bool bPlaySound = true)
    {
        // Default shake is force (2, 2, 0), no angle, 0.1 s and count 2. Sound 10 plays unless
        // bPlaySound is false, as the drill's bounces pass.
        shakeTool.SetShakeData(new Vector3(2, 2, 0), Vector3.zero, 0.1f, 2);
        if (shakeTool != null)
        {
            shakeTool.Restart();
        }

        if(bPlaySound)
            PlaySound(true, 10);
    }

    public static void PlayShake(Vector3 force, Vector3 angle, float time, int count)
    {
        shakeTool.SetShakeData(force, angle, time, count);
        if (shakeTool != null)
        {
            shakeTool.Restart();
        }
    }

    public static void PlayShakeInBg(Vector3 force, Vector3 angle, float time, int count = 2)
    {
        // Same as PlayShake, but on the background shake tool.
        shakeToolInBg.SetShakeData(force, angle, time, count);
        if (shakeToolInBg != null)
        {
            shakeToolInBg.Restart();
        }
    }

    /// <summary>
    /// 基本撥放與停止聲音
    /// </summary>
    public static void PlaySound(bool start, int index)
    {
        if (start)
        {
            // The index becomes the clip key, e.g. 27 gives "effect_fh2_27"; stopping uses the
            // same key.
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("effect_fh2_{0}", index), false);
        }
        else
        {
            cs_main.getInstance.getCsAudioM.stopEffectSound(string.Format("effect_fh2_{0}", index)); 
        }
    }

    public static string AdornNum(int num)
    {
        // Pads to two digits: 7 gives "07", while 12 stays "12".
        return num < 10 ? "0" + num.ToString() : num.ToString();
    }

    public static bool CheckMoneyAndToPayment()
    {
        // Money equal to the bet passes; less fires discount trigger 8 and returns false.
        if (cs_player_self_data.getInstance.full_show_info.money < FH2Data.playerBet)
        {
            DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_8);
            return false;
        }

        return true;
    }

    public static void Log(object message)
    {
        if(FH2Def.LOG_STATE)
            Debug.Log(message);
    }

    public static void LogError(object message)
    {
        if (FH2Def.LOG_STATE)
            Debug.LogError(message);
    }
}
