/*
 * Shows the popup at the end of a tournament spin with the spin count and the winnings. It uses
 * the same drop and bounce tween as the fever popup, and clicks are ignored until onAnimFinish.
 * onAnimFinish captures the screen for sharing, unlocks clicks and schedules an automatic close
 * after 5 s. OK, EscapeHandle, share and the timer all close through clearTournamentSpinEnd.
 */
using UnityEngine;

public sealed class cs_ngui_message_TournamentSpinEnd : cs_ngui_base
{
	#region instance
	#region on scene object
	GameObject _btn_enter;
	GameObject _btn_share;
    UILabel _label_num;
    UILabel _label_win;
    int _num;
    double _win;
    int _count;
    //燈泡物件
    UISprite[] _onOffLight = new UISprite[9 + 9];
    UISprite[] _offOnLight = new UISprite[9 + 9];
    #endregion
    bool isAnimFinish;
    private bool _can_autospin_skip = true;
    #endregion
    
    public cs_ngui_message_TournamentSpinEnd(int num, double win) : base(true, false)
	{		
		_prefabName     = "message/panel_message_TournamentSpinEnd";
        _pixelPerfect   = false;
        _num = num;
        _win = win;
    }
    #region overwrite access function

    protected override void V_Create()
	{
		_btn_enter 	    = bindGameObject("button_enter");
        _btn_share      = bindGameObject("button_share");

        _label_num = bindLabel("label_num");
        _label_num.text = _num.ToString();

        _label_win = bindLabel("label_win");
        _label_win.text = GMethod.conversionCashPoint(_win);

        //取得燈泡物件陣列
        for (int i = 0; i < _onOffLight.Length / 2; ++i)
        {
            _onOffLight[i] = bindSprite("Group1Light/OnOffLight" + i);
            // OnOff lights start fully transparent, while OffOn lights keep the prefab's alpha.
            _onOffLight[i].alpha = 0f;
            _onOffLight[i + 9] = bindSprite("Group2Light/OnOffLight" + i);
            _onOffLight[i + 9].alpha = 0f;
        }
        for (int i = 0; i < _offOnLight.Length / 2; ++i)
        {
            _offOnLight[i] = bindSprite("Group1Light/OffOnLight" + i);
            _offOnLight[i + 9] = bindSprite("Group2Light/OffOnLight" + i);
        }

        float x = _panelGameObj.transform.localPosition.x;
        float z = _panelGameObj.transform.localPosition.z;

        // The drop is 0.4 s to -40, 0.15 s to 50 and 0.2 s to 0. Unlike the fever popup there is
        // no hold, so clicks unlock after about 0.75 s.
        _panelGameObj.transform.localPosition = new Vector3(x, 1000.0f, z);
        Holoville.HOTween.Sequence seq = new Holoville.HOTween.Sequence();
        seq.Append(Holoville.HOTween.HOTween.To(_panelGameObj.transform, 0.4f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(x, -40.0f, z)).Ease(Holoville.HOTween.EaseType.Linear)));
        seq.Append(Holoville.HOTween.HOTween.To(_panelGameObj.transform, 0.15f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(x, 50.0f, z)).Ease(Holoville.HOTween.EaseType.Linear)));
        seq.Append(Holoville.HOTween.HOTween.To(_panelGameObj.transform, 0.2f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(x, 0.0f, z)).Ease(Holoville.HOTween.EaseType.Linear).OnComplete(onAnimFinish)));
        seq.Play();        

        isAnimFinish = false;
        setOrder(DefNguiOrder.MESSAGE);
    }

	protected override bool V_OnNguiWndEvent( aNguiEvent e)
	{
		if(e.evnetType == NguiEventType.onClick)
		{
            if (!this.isAnimFinish)
			return false;
			
			if(e.fromGameObj.Equals(_btn_enter))					//OK
			{
                // OK uses the same close path as the EscapeHandle override.
                EscapeHandle();
            }
			else if(e.fromGameObj.Equals(_btn_share))	//share on facebook
			{
				// When not logged in, the popup closes. With publish permission, it posts the
				// captured image and closes. Otherwise it asks for permission and stays open.
				cs_game_social fb = cs_main.getInstance.getCsGs;
				if (!fb.isFacebookLogin())
				{
					clearTournamentSpinEnd();
					return true;
				}
				
				if (fb.checkPublishPermissions()) {
					fb.postImageToSN();
                    clearTournamentSpinEnd();
                }
				else {
					fb.LogInWithPublishPermissions();
				}				
			}

			return true;
		}
		return false;
	}
	
    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {
        }
    }

    private void onAnimFinish()
    {
        Debug.LogError("動畫完成");
        cs_main.getInstance.getCsGs.screenPostImage();
        isAnimFinish = true;

        //5秒自動關閉視窗
        Holoville.HOTween.Sequence seq = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(true));
        seq.AppendInterval(5.0f);
        seq.AppendCallback(AutoCearTournamentSpinEnd);
        seq.Play();
    }
    void clearTournamentSpinEnd()
	{
		cs_main.getInstance.getCsMM.clearMessage();
	}
	
    void AutoCearTournamentSpinEnd()
    {
        // Clearing happens only while the panel object is still present.
        if (_panelGameObj != null)
        {
            clearTournamentSpinEnd();
        }
    }

    public override void EscapeHandle()
    {
        clearTournamentSpinEnd();
    }

    #endregion
}
