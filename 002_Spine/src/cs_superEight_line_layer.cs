/*
 * Turns the eight pay-line objects of a board on and off: showLineEffect activates the lines at
 * the indices it is given, and hiddenLine deactivates indices 0 to 7.
 */
using UnityEngine;

public class cs_superEight_line_layer : cs_nineSquare_line_layer
{
    private int _lineSum = 8;

	public override void showLineEffect (int[] lineID)
    {
        if (lineID == null)
            return;


        int count = lineID.Length;
        for (int i = 0; i < count; i++)
        {
            this._allLine[lineID[i]].SetActive(true);
        }
    }

    public override void hiddenLine()
    {
        for (int i = 0; i < _lineSum; i++)
        {
            this._allLine[i].SetActive(false);
        }
    }
}
