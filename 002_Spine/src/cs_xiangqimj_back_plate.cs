/*
 * Wraps one back-plate GameObject. It moves the object by local position and toggles it active,
 * calling SetActive only when the requested visibility differs from the current state.
 */
using UnityEngine;

public class cs_xiangqimj_back_plate
{
    private GameObject _Plate;

    public cs_xiangqimj_back_plate(GameObject Plate)
    {
        _Plate = Plate;
    }

    public void SetPosition(Vector2 Position)
    {
        _Plate.transform.localPosition = Position;
    }

    public void SetVisible(bool Visible)
    {
        if (_Plate.activeSelf == true && Visible == false)
        {
            _Plate.SetActive(false);
        }

        else if (_Plate.activeSelf == false && Visible == true)
        {
            _Plate.SetActive(true);
        }
    }
}
