/*
 * Runs a three-actor bonus reel that tints each symbol by kind: red, yellow, green and plus one
 * get tint level 0, and every other symbol gets level 1. The tint is reapplied at each tween cycle
 * start and when the middle actor lands on its final plate.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class RisingTreasureBonusPlate : SmallReelPlate
{
    private const int ClientWild = 0;
    private const int ClientShip = 3;
    private const int ClientIngot = 4;
    private const int ClientCarp = 5;
    private const int ClientToad = 6;
    private const int ClientTortoise = 7;
    private const int ClientA = 8;
    private const int ClientK = 9;
    private const int ClientQ = 10;
    private const int ClientJ = 11;
    private const int Client10 = 12;
    private const int ClientJP = 13;
    private const int ClientRed = 15;
    private const int ClientYellow = 16;
    private const int ClientGreen = 17;
    private const int ClientPlusOne = 18;
    
    private List<int> _bonusSymbols;

    private List<int> _randomSymbols;

    private MaterialPropertyBlock _mpbTintLevelNormal;
    private MaterialPropertyBlock _mpbTintLevelFullTint;

    public RisingTreasureBonusPlate()
    {
        // Membership here decides tint level 0 in UpdatePlateColor and ChangePlateColor, and
        // whether UpdateShowTypeMaterial applies.
        _bonusSymbols = new List<int>
        {
            ClientRed,
            ClientYellow,
            ClientGreen,
            ClientPlusOne,
        };

        _randomSymbols = new List<int>
        {
            ClientWild,
            ClientShip,
            ClientIngot,
            ClientCarp,
            ClientToad,
            ClientTortoise,
            ClientA,
            ClientK,
            ClientQ,
            ClientJ,
            Client10,
            ClientJP,
            ClientYellow,
            ClientGreen,
            ClientPlusOne,
        };
    }

    private void Awake()
    {
        BindShowTypeText("Bonus");

        SetSpinStyle(SpinStyle.SlowStop);
    }

    protected override void OnBeginCycle(TweenEvent e)
    {
        // The actor index is the first tween parameter. The plate is recoloured after the base
        // handler runs, using the symbol then held in _currentPlate.
        int actor = (int)((object[])e.parms)[0];
        base.OnBeginCycle(e);
        UpdatePlateColor(actor);
    }

    private void UpdatePlateColor(int actor)
    {
        var symbol = _currentPlate[actor];

        if (_bonusSymbols.Contains(symbol))
        {
            SetTintLevel(actor, 0f);
        }
        else
        {
            SetTintLevel(actor, 1f);
        }
    }

    public void UpdateShowTypeMaterial()
    {
        if (_bonusSymbols.Contains(_final_plate))
        {
            SetShowTypeMaterial(_final_plate);
        }
    }

    /// <summary>
    /// Actor 1 is the middle one of the three actors that ApplyBonusMaterial colours.
    /// </summary>
    public Material GetMaterialFromMainActor()
    {
        return _rSymbols[1].material;
    }

    private void ChangePlateColor(int actor, int symbol)
    {
        if (_bonusSymbols.Contains(symbol))
        {
            SetTintLevel(actor, 0f);
        }
        else
        {
            SetTintLevel(actor, 1f);
        }
    }

    public override void ApplyFinalPlateOrRand(int actor)
    {
        base.ApplyFinalPlateOrRand(actor);

        // Only the middle actor refreshes the show-type display and tint from the final plate.
        if (actor == 1)
        {
            SetShowTypeInt(ShowTypeInfo, true);
            ChangePlateColor(1, _final_plate);
        }
    }

    public void ApplyBonusMaterial(int symbol)
    {
        // Tints all three actors alike, as if each showed the given symbol.
        for (int i = 0; i < 3; i++)
        {
            ChangePlateColor(i, symbol);
        }
    }
}
