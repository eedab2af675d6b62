/*
 * Holds the inspector-assigned widgets of one avatar frame entry, with no logic of its own.
 */
using UnityEngine;

public class ObjectAvaterFrame : UIBaseObject
{
    public UIButtonClickEx Button;
    public UISprite SpriteIcon;
    public UILabel LabelName;
    public UILabel LabelSec;
    public GameObject ObjectNew;
    public GameObject ObjectLock;
    public GameObject ObjectSelectFrame;
}
