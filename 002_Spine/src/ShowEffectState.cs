/*
 * Serializable choice of one ShowEffectType for each moment: entering, own click, another's click,
 * and leaving.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ShowEffectState
{
  public ShowEffectType EnterGame;
  public ShowEffectType OnClick;
  public ShowEffectType OnOtherClick;
  public ShowEffectType LeaveGame;

  public enum ShowEffectType
  {
    NoEffect = 0x00,
    PackedSpritePlayClick = 0x01,
    Customized = 99,
  }
  
}
