/*
 * Dispatches server game-control responses to handlers keyed by protocol id. The constructor
 * stores the type id and then calls InitCallbackFunctions, where a subclass registers its handlers
 * through SetCallbackFunc. Because this call comes from the base constructor, the subclass
 * constructor body has not run yet at that point. OnSvrGameCtrlResponse looks up the id and
 * invokes the matching handler with the response.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class GameControlBase
    {
        int _type = -1;
        protected Dictionary<int, ResponseFun> _responseCallbacks = new Dictionary<int, ResponseFun>();

        protected bool _joinOtherTable = false;

        protected bool _change_room = false;
        public bool IsJoinOtherTable
        {
            get { return this._joinOtherTable; }
            set { this._joinOtherTable = value; }
        }

        public bool isChangeRoom
        {
            get { return this._change_room; }
            set { this._change_room = value; }
        }

        public GameControlBase(int type)
        {
            this._type = type;
            this.InitCallbackFunctions();
        }

        protected void SetCallbackFunc(int receiveType, ResponseFun pCallbackFunc)
        {
            // Dictionary.Add throws on an id that is already registered, so each id can be
            // registered only once per instance.
            _responseCallbacks.Add(receiveType, new ResponseFun(pCallbackFunc));
        }

        // The nine-square control registers its response ids as uint.
        protected void SetCallbackFunc(uint receiveType, ResponseFun pCallbackFunc)
        {
            SetCallbackFunc((int)receiveType, pCallbackFunc);
        }

        public virtual void OnSvrGameCtrlResponse(int game_ctrl_prtType, TcpNet.FlashResponseBase prt)
        {
            // An unregistered id is only logged, with this control's type and the id; nothing is
            // thrown.
            if (_responseCallbacks.ContainsKey(game_ctrl_prtType))
            {
                _responseCallbacks[game_ctrl_prtType](prt);
                return;
            }
            else
            {
                Debug.LogError(string.Format("[{0}] onSvrGameCtrlResponse 尚未註冊[{1}]", _type, game_ctrl_prtType));
            }
        }

        protected abstract void InitCallbackFunctions();
        public abstract void Initialize();
    }
