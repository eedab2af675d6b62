/*
 * Serializable settings that choose a ShowButtonType effect for each of four button moments:
 * entering the game, clicking this button, clicking another one, and leaving. It only holds the
 * choices and runs none of them.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ShowButtonState {

  public ShowButtonState.ShowButtonType EnterGame;
  public ShowButtonState.ShowButtonType OnClick;
  public ShowButtonState.ShowButtonType OnOtherClick;
  public ShowButtonState.ShowButtonType LeaveGame;

  /// <summary>
  /// Unity saves enum fields by their number, so renumbering a member changes what stored settings
  /// select.
  /// </summary>
  public enum ShowButtonType {
    NoEffect = 0x00,                //無效果
    AnimationPlayScale = 0x01,      //縮放特效
    PackedSpritePlayClick = 0x02,     //執行MouseClickDown
    PackedSpritePlay0 = 100,     //執行PackedSprit.Play(0)
    PackedSpritePlay1 = 101,
    PackedSpritePlay2 = 102,

    TweenPlayGroup0 = 110,        //執行TweenPlayGroup.Play(0)
    TweenPlayGroup1 = 111,
    TweenPlayGroup2 = 112,

    AnimationPlay0 =  120,        //執行animation.Play(指定Action名稱)
    AnimationPlay1 = 120,        //執行animation.Play(指定Action名稱)
    AnimationPlay2 = 120,        //執行animation.Play(指定Action名稱)
    Customized = 99,                //客戶自設

  }
}
