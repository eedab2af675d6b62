/*
 * Precomputes a 7x7 grid of start positions and, each time the A key is released, spawns a plate
 * under Slot_game_0 with icon 21 at the slot's origin.
 */
using UnityEngine;
using System.Collections.Generic;


public class cs_candyplanet_test : MonoBehaviour
{
    public GameObject PrefabPlate;
    public GameObject Slot_game_0;

    const int GAMECOUNT = 49;

    GameObject _oTryPlate;
    List<Vector3> _startPos = new List<Vector3>();

    float OP_X = -410f;
    float OP_Y = 140f;

    float OFF_X = 85f;
    float OFF_Y = -80f;

    int _width = 7;
    int _height = 7;

    void Start()
    {
        for (int i = 0; i < _width; i++)
        {
            for (int j = 0; j < _height; j++)
            {
                float startX = OP_X + OFF_X * i;
                float startY = OP_Y + OFF_Y * j;
                // Positions are filled column by column, so index i*7+j holds column i, row j; for
                // example i=1, j=2 gives (-325, -20, 0).
                _startPos.Add(new Vector3(startX, startY, 0f));
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.A))
        {
            _oTryPlate = Instantiate(PrefabPlate);
            _oTryPlate.transform.parent = Slot_game_0.transform;

            _oTryPlate.AddComponent<cs_slot_plate_candyplanet>().SetIcon(21);

            _oTryPlate.transform.localPosition = Vector3.zero;
        }
    }

    int GetArrayIndexFromPos(int x, int y)
    {
        // Matches the column-major order of _startPos, so (1,2) gives 9.
        return (x * 7) + y;
    }

    int GetPosXFromArrayIndex(int n)
    {
        // Inverse of GetArrayIndexFromPos: 9 gives column 1.
        return (int)Mathf.Floor(n / 7);
    }

    int GetPosYFromArrayIndex(int n)
    {
        // 9 % 7 gives row 2.
        return n % 7;
    }

}
