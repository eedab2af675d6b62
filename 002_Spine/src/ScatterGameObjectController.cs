/*
 * Base for objects that take part in a scatter game's lifecycle. Its constructor subscribes the
 * subclass's Reset, Create, End and touch handlers to the game's events. Touches are forwarded to
 * OnTouchDown only when they hit the assigned object, unless a subclass overrides OnObjTouchDown.
 */
using UnityEngine;

public abstract class ScatterGameObjectController {

    protected GameObject go;
    protected PackedSprite ps;
    protected cs_ScatterGameBase game;

    public ScatterGameObjectController(cs_ScatterGameBase game, GameObject assignedObj)
    {
        this.game = game;
        game.onReset += Reset;
        game.onCreate += Create;
        game.onEnd += End;
        game.onObjTouchDown += OnObjTouchDown;

        go = assignedObj;
        ps = assignedObj.GetComponent<PackedSprite>();
    }

    public virtual void OnObjTouchDown(GameObject obj, TouchDownEvtArg e)
    {
        if (obj == go)
        {
            OnTouchDown(e);
        }
    }

    public abstract void Create();
    public abstract void Reset();
    public abstract void End();
    public abstract float Play(int effect = 0);

    public abstract void OnTouchDown(TouchDownEvtArg e);

}
