/*
 * Event arguments for a touch-down, carrying only a WaitingTime float.
 */
using UnityEngine;
using System;

public class TouchDownEvtArg : EventArgs
{
  public float WaitingTime;
}
