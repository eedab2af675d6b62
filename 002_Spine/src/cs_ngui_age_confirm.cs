/*
 * Runs a modal age check during login. A LOGIN notification opens the panel, and the confirm
 * handler parses the entered age. An adult answer is stored in PlayerPrefs and announced with
 * NotifyKind_AgeConfirmed. Two under-18 answers start a timed lockout whose end time is also kept
 * in PlayerPrefs, so Show reopens in the locked state until that time passes. _banned, set by Show
 * or by the confirm handler, decides whether confirm checks the age or only closes the panel.
 */
using System;
using System.Collections;
using UnityEngine;
using Firebase.Analytics;

public class cs_ngui_age_confirm : cs_ngui_base
{
    GameObject              _objBlack;
    GameObject              _objInputAge;
    GameObject              _objConfirm;
    TweenAlpha              _twaFade;
    Collider                _inputBlocker;
    UIInput                 _inputAge;
    UILabel                 _labelContent;
    UILabel                 _labelContent2;
    /// <summary>
    /// UTC end of the lockout; a missing prefs key gives tick 0, far in the past, so no lockout is
    /// active.
    /// </summary>
    DateTime                _dateBanEnd;
    bool                    _old;
    bool                    _banned;
    /// <summary>
    /// Under-18 answers counted toward the lockout; the second one triggers it.
    /// </summary>
    int                     _ageAttempt;
    int                     _age;
  
    public cs_ngui_age_confirm() : base(false, false, null)
    {
        _prefabName = "login/PanelAgeConfirm";
        attachObesrvCb(LoginObs.Instance);
        
    }
  
    protected override void V_Create()
    {
        _objBlack = bindGameObject("SlicedBlack");
        _objInputAge = bindGameObject("AgeInput");
        _inputAge = bindInput("AgeInput/Label");
        _twaFade = _panelGameObj.GetComponent<TweenAlpha>();
        _inputBlocker = bindGameObject("InputBlocker").GetComponent<Collider>();
        _objConfirm = bindGameObject("Options/Confirm");
        _labelContent = bindLabel("Content");
        _labelContent2 = bindLabel("Content_2");
        _labelContent2.text = string.Empty;

        _inputBlocker.enabled = false;


        // Both values are restored here so a lockout survives restarts; the attempt count is read
        // back but only written when a lockout is set, at which point it is already zero.
        _ageAttempt = PlayerPrefs.GetInt("AgeBanAttempt", 0);
        _dateBanEnd = new DateTime(GMethod.PlayerPrefsGetLong("AgeBanTime", 0));
        

        setOrder(DefNguiOrder.LOGIN_UI);
        // Puts the tween at its start value so the panel stays there until Show plays it forward.
        _twaFade.value = _twaFade.from;
    }
  
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
  {
      if (suject.getSubjectKind() == SubjectKind.LOGIN)
      {
          switch (notify_kind)
          {
              case LoginSubject.NotifyKind_End:
              { 
                 // The blocker is enabled by both Show and Hide and is released only by this login
                 // end notification.
                 _inputBlocker.enabled = false;
              }
              break;

              case LoginSubject.NotifyKind_StartAgeConfirm:
              {
                  Show();
              }
              break;
          }
      }
  }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_objConfirm))
            {
                if (_banned == true)
                {
                    Hide();
                }
                else
                {
                    int result;
                    if (int.TryParse(_inputAge.value, out result) == false)
                    {
                        // Text that does not parse as an int is ignored, but the click is still
                        // reported as handled.
                        return true;
                    }

                    _age = result;

                    if (_age < 18)
                    {
                        _ageAttempt += 1;
                        _labelContent.text = Localization.Get("41", true);
                        
                        // The first under-18 answer makes the count 1 and only shows the message;
                        // the second makes it 2 and locks the input.
                        if (_ageAttempt >= 2)
                        {
                            _banned = true;
                            _ageAttempt = 0;

                            if (GameConfig.IsBetaOrRelease())
                            {
                                // Beta or release builds lock for just under four hours, other
                                // builds for ten seconds.
                                _dateBanEnd = DateTime.UtcNow.AddHours(3.999);
                            }
                            else
                            {
                                _dateBanEnd = DateTime.UtcNow.AddSeconds(10);
                            }

                            GMethod.PlayerPrefsSetLong("AgeBanTime", _dateBanEnd.Ticks);
                            PlayerPrefs.SetInt("AgeBanAttempt", _ageAttempt);
                            PlayerPrefs.Save();
 
                            _objInputAge.SetActive(false);
                            
                            TimeSpan ts = _dateBanEnd - DateTime.UtcNow;

                            _labelContent.text = string.Empty;
                            // Hours truncates, so the +1 rounds up: 3.999 hours gives ts.Hours 3
                            // and shows 4, and the ten-second lockout shows 1.
                            _labelContent2.text = string.Format(Localization.Get("42", true), (ts.Hours + 1).ToString("0"));
                        }
                    }
                    else
                    {
                        // An answer of exactly 18 counts as adult; the flag is flushed to disk
                        // before the panel hides and the notification goes out.
                        PlayerPrefs.SetInt("AgeConfirmed", 1);
                        PlayerPrefs.Save();
   
                        Hide();

                        LoginSubject.Instance.SubjectNotify(LoginSubject.NotifyKind_AgeConfirmed, null);
                    }
                    
                }

                return true;
            }
            else if (e.fromGameObj.Equals(_objBlack))
            {
                // Clicking the backdrop closes the panel but falls through to return false, so the
                // event is not reported as handled.
                Hide();
            }
        }
        else if (e.evnetType == NguiEventType.onInput)
        {
            if (e.fromGameObj.Equals(_inputAge.gameObject))
            {
                // Confirm is hidden whenever GMethod.IsDigitOnly rejects the text, so it can only
                // be clicked while that check accepts the input.
                if (GMethod.IsDigitOnly(_inputAge.value) == false)
                {
                    _objConfirm.SetActive(false);
                    return true;
                }
                
                _objConfirm.SetActive(true);
                return true;
            }
        }
        else if (e.evnetType == NguiEventType.onSubmit)
        {
            if (e.fromGameObj.Equals(_inputAge.gameObject))
            {
                // Empty submits are consumed without changing the button; text that fails the
                // digit check falls through to return false.
                if (string.IsNullOrEmpty(_inputAge.value))
                {
                    return true;
                }

                if (GMethod.IsDigitOnly(_inputAge.value))
                {
                    _objConfirm.SetActive(true);
                    return true;
                }
            }
        }

        return false;
    }

    void Show()
    {
        // Registering lets EscapeHandle close the panel; Hide unregisters it again.
        EscapeManager.Instance.Register(this);

        var remain = _dateBanEnd - DateTime.UtcNow;
        // Any positive remainder counts: with 30 minutes left, Hours is 0 and the label shows 1.
        if (remain.TotalHours > 0)
        {
            _banned = true;

            _objInputAge.SetActive(false);
            _labelContent.text = string.Empty;
            _labelContent2.text = string.Format(Localization.Get("42", true), (remain.Hours + 1).ToString("0"));
           
            // In the locked state confirm stays visible, and clicking it only hides the panel.
            _objConfirm.SetActive(true);
        }
        else
        {
            _banned = false;

            _objInputAge.SetActive(true);
            _labelContent.text = Localization.Get("39", true);
            _labelContent2.text = string.Empty;

            _objConfirm.SetActive(false);
        }

        _inputBlocker.enabled = true;
        _twaFade.PlayForward();
    }

    void Hide()
    {
        EscapeManager.Instance.Unregister(this);

        _inputBlocker.enabled = true;
        _twaFade.PlayReverse();
    }

    public void ClearAllData()
    {
        // Resets only the in-memory lockout; the PlayerPrefs keys are untouched, so V_Create on a
        // new instance reads them back.
        _dateBanEnd = new DateTime(0);
        _ageAttempt = 0;
    }

    public override void EscapeHandle()
    {
        Hide();
    }
}
