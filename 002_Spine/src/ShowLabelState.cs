/*
 * Serializable label effect choices, one ShowLabelType each for entering, own click, another's
 * click, and leaving.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ShowLabelState
{

  public ShowLabelType EnterGame;
  public ShowLabelType OnClick;
  public ShowLabelType OnOtherClick;
  public ShowLabelType LeaveGame;

  public enum ShowLabelType
  {
    NoEffect = 0x00,
    AnimationPlayFlashing = 0x01,
    Customized = 99,
  }
}
