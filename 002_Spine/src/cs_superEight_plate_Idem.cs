/*
 * A plate that shows symbols as IconSprite frames instead of animations and ignores slot type.
 * Both setPlate overloads record the shown frame in _curIndex. setPlateRandom draws from
 * _randomSet when one is given, otherwise from [_min, _max) as set by setRange.
 */
using System.Collections.Generic;
using UnityEngine;

public class cs_superEight_plate_Idem : cs_nineSquare_plate_Idem
{
    private int _min;
    private int _max;
    private List<int> _randomSet = null;

    public cs_superEight_plate_Idem()
    {

    }

    public void setRange(int min,int max)
    {
        _min = min;
        _max = max;
    }

    public override void setPlate(int slotType, int index)
    {
        IconSprite ps = _GObj.GetComponent<IconSprite>();
        ps.SetFrame(index);
        _curIndex = index;
    }

    public void setPlate(int index)
    {
        IconSprite ps = _GObj.GetComponent<IconSprite>();
        ps.SetFrame(index);
        _curIndex = index;
    }

    public override void setPlateRandom(int slotType, bool isFuzzy)
    {
        IconSprite ps = _GObj.GetComponent<IconSprite>();
        
        if (_randomSet == null)
        {
            _curIndex = Random.Range(_min, _max);
        }
        else
        {
            // Uniform pick from the list, so a value that appears more than once is drawn more
            // often.
            _curIndex = _randomSet[Random.Range(0, _randomSet.Count)];
        }
        ps.SetFrame(_curIndex);
    }

    public void SetRandomSet(List<int> set)
    {
        _randomSet = set;
    }
}
