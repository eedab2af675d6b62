/*
 * Holds the one shared instance that stores the fixed layout tables for twelve floes in four
 * groups of three, plus runtime registries of named floes, plates and other items. The tables say
 * which floes share a group, which plate or shore each floe leads to, and which group follows each
 * plate. Scene objects register themselves by name through the Set methods, and game code reads
 * them back through the Get methods. Init must supply the bonus, score, splash and point helpers
 * before the score, point, splash or bonus methods run, and floes 1 to 3 must be registered before
 * Play. OnInit empties the registries, while Reset only resets the registered floes.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using EvlaTra.RippleBehavior;
using EvlaTra.SplashBehavior;
using EvlaTra.ScoreMoveBehavior;
using EvlaTra.ScoreBoardBehavior;
using EvlaTra.FloeBehavior;
using EvlaTra.FloatingPlateBehavior;

namespace EvlaTra.GameBehavior
{
    /// <summary>
    /// 游戏状态类
    /// 包括ADTroll中的所有资料
    /// </summary>
    public class GameDataMgr
    {
        // Player的位移量
        public float playerJumpFloeOffset;             // Player跳台之间的前进量
        public float playerJumpFloatingPlateOffset;    // Player跳浮动平台之间的前进量
        public float playerJump2ShorsideOffsetDis;     // Player跳台跳岸边的前进量
        public float playerJump2ShorsideOffsetHeight;  // Player跳台跳岸边的高度
        public float playerJump2FloatingPlateOffsetDis;     // Player跳台跳浮动平台的前进量
        public float playerJump2FloatingPlateOffsetHeight;  // Player跳台跳浮动平台的高度
        public float floe2floatingPlateOffset;        // 根据跳台计算平台相对窗口的位置
        /// <summary>
        /// Set only by Init and read by ScoreBoardShow and the GetBonusReward methods, so those
        /// methods need Init to have run.
        /// </summary>
        private cs_BonusRewardEvlaTra _bonus = null;
        /// <summary>
        /// Like _bonus, these four helpers stay null until Init assigns them; ScoreMove,
        /// ScoreBoardShow, PlaySplash, ShowPoint and HidePoint each call one of them directly.
        /// </summary>
        private ScoreMove _scoreMove = null;
        private ScoreBoard _scoreBoard = null;
        private Splash _splash = null;
        private EvlaTra.PointBehavior.Point _point = null;
        /// <summary>
        /// Each floe maps to the other two floes of its group of three, and a floe is never listed
        /// as its own neighbour.
        /// </summary>
        private Dictionary<string,string[]> _floeNearby = null;          // 某个跳台周围能跳到的跳台map
        /// <summary>
        /// Each value is a boxed object array of a bool then an int, so callers must cast both:
        /// floes 1–3 hold false and 0, floes 4–9 hold true and 1, and floes 10–12 hold true and 2.
        /// </summary>
        private Dictionary<string,object[]> _floeNearbyShake = null;     // 某个跳台周围跳台因为跳动而抖动的map
        /// <summary>
        /// Keyed by plate rather than by floe: each plate lists the group of three floes after it.
        /// Together with terminalMap this chains floes 1–3, plate 1, floes 4–6, plate 2, floes 7–9,
        /// plate 3, then floes 10–12.
        /// </summary>
        private Dictionary<string,string[]> _floatingPlateNearby = null; // 某个跳台周围所有的浮动平台
        /// <summary>
        /// Only floes 4 to 9 are true; the first and last groups are false.
        /// </summary>
        public Dictionary<string,bool> scrollEnableMap = null;           // 跳台是否可滚动的Map
        /// <summary>
        /// Only floatingPlate_1 is false.
        /// </summary>
        public Dictionary<string,bool> FloatingPlateScrollEnableMap = null; // 浮动平台是否可滚动的Map
        /// <summary>
        /// False only for the last group, floes 10–12, whose terminal in terminalMap is a shore
        /// name rather than a plate.
        /// </summary>
        public Dictionary<string,bool> isPlateMap = null;           // 跳台是否为平台的Map
        /// <summary>
        /// Public and mutable; it matches _terminalMap except that floes 10–12 end at shoreside_2.
        /// </summary>
        public Dictionary<string,string> terminalMap = null;             // 获取跳台上的最终目标
        /// <summary>
        /// Lookup table for GetFloatingPlate. The last group maps to rShoreside, so those floes get
        /// a result only if an object was registered under that name through SetFloatingPlateMap.
        /// </summary>
        private Dictionary<string,string> _terminalMap = null;           // 仅计算平台终点的map
        /// <summary>
        /// Filled by SetFloeMap, where the first registration of a name wins and later ones are
        /// ignored.
        /// </summary>
        private Dictionary<string,Floe> _floeMap = null;                 // Floe的map
        private Dictionary<string,FloatingPlate> _floatingPlateMap = null; // FloatingPlate的map
        /// <summary>
        /// Holds objects of any type, so callers must cast what GetTerimal returns.
        /// </summary>
        private Dictionary<string,object> _termial = null;                 // 跳台上的所有元素都存放在此map
        
        /// <summary>
        /// Protected, so the only instance is the one made by the static _instance initializer at
        /// the bottom of the class. The fixed tables are built here once, and OnInit later
        /// recreates only the three registries.
        /// </summary>
        protected GameDataMgr()
        {
            
            ///////////////////////////////////////////////////
            /// 静态参数设定
            ///////////////////////////////////////////////////
            playerJumpFloeOffset = 180;             // screen x x coord distance 180(375/240 pix to unity)
            playerJumpFloatingPlateOffset = 212;    // screen x coord distance 212(375/240 pix to unity) + floe2floatingPlateOffset(60) = 272
            playerJump2ShorsideOffsetDis = -37;     // screen x coord distance -37(375/240 pix to unity)
            playerJump2ShorsideOffsetHeight = 229;  // screen y coord distance 229(378/240 pix to unity)
            playerJump2FloatingPlateOffsetDis = -85;    // screen x coord distance -85(375/240 pix to unity)
            playerJump2FloatingPlateOffsetHeight = 220;     // screen y coord distance 220(378/240 pix to unity)
            floe2floatingPlateOffset = 60;              // screen x coord distance 60(375/240 pix to unity)
            
            // 設定哪個跳台的附近必須要跳哪個跳台
            _floeNearby = new Dictionary<string,string[]>()
            {
                {"floe_1" , new string[]{"floe_2","floe_3"}          },
                {"floe_2" , new string[]{"floe_1","floe_3"}          },
                {"floe_3" , new string[]{"floe_1","floe_2"}          },
                {"floe_4" , new string[]{"floe_5","floe_6"}          },
                {"floe_5" , new string[]{"floe_4","floe_6"}          },
                {"floe_6" , new string[]{"floe_4","floe_5"}          },
                {"floe_7" , new string[]{"floe_8","floe_9"}          },
                {"floe_8" , new string[]{"floe_7","floe_9"}          },
                {"floe_9" , new string[]{"floe_7","floe_8"}          },
                {"floe_10", new string[]{"floe_11","floe_12"}        },
                {"floe_11", new string[]{"floe_10","floe_12"}        },
                {"floe_12", new string[]{"floe_10","floe_11"}        }
            };
            
            // 設定哪個跳台的附近震動起來的Map
            _floeNearbyShake = new Dictionary<string,object[]>()
            {
                {"floe_1" , new object[]{false,0}          },
                {"floe_2" , new object[]{false,0}          },
                {"floe_3" , new object[]{false,0}          },
                {"floe_4" , new object[]{true,1}           },
                {"floe_5" , new object[]{true,1}           },
                {"floe_6" , new object[]{true,1}           },
                {"floe_7" , new object[]{true,1}           },
                {"floe_8" , new object[]{true,1}           },
                {"floe_9" , new object[]{true,1}           },
                {"floe_10", new object[]{true,2}           },
                {"floe_11", new object[]{true,2}           },
                {"floe_12", new object[]{true,2}           }
            };
            
            _floatingPlateNearby = new Dictionary<string,string[]>()
            {
                {"floatingPlate_1", new string[]{"floe_4","floe_5","floe_6"}    },
                {"floatingPlate_2", new string[]{"floe_7","floe_8","floe_9"}    },
                {"floatingPlate_3", new string[]{"floe_10","floe_11","floe_12"}}
            };
            
            scrollEnableMap = new Dictionary<string,bool>()
            {
                {"floe_1" , false},
                {"floe_2" , false},
                {"floe_3" , false},
                {"floe_4" , true},
                {"floe_5" , true},
                {"floe_6" , true},
                {"floe_7" , true},
                {"floe_8" , true},
                {"floe_9" , true},
                {"floe_10", false},
                {"floe_11", false},
                {"floe_12", false}
            };
            
            FloatingPlateScrollEnableMap = new Dictionary<string,bool>()
            {
                {"floatingPlate_1", false},
                {"floatingPlate_2", true},
                {"floatingPlate_3", true}
            };
            
            isPlateMap = new Dictionary<string,bool>()
            {
                {"floe_1" , true},
                {"floe_2" , true},
                {"floe_3" , true},
                {"floe_4" , true},
                {"floe_5" , true},
                {"floe_6" , true},
                {"floe_7" , true},
                {"floe_8" , true},
                {"floe_9" , true},
                {"floe_10", false   },
                {"floe_11", false   },
                {"floe_12", false   }
            };
            
            terminalMap = new Dictionary<string,string>()
            {
                {"floe_1" , "floatingPlate_1" },
                {"floe_2" , "floatingPlate_1" },
                {"floe_3" , "floatingPlate_1" },
                {"floe_4" , "floatingPlate_2" },
                {"floe_5" , "floatingPlate_2" },
                {"floe_6" , "floatingPlate_2" },
                {"floe_7" , "floatingPlate_3" },
                {"floe_8" , "floatingPlate_3" },
                {"floe_9" , "floatingPlate_3" },
                {"floe_10", "shoreside_2" },
                {"floe_11", "shoreside_2" },
                {"floe_12", "shoreside_2" }
            };
            
            _terminalMap = new Dictionary<string,string>()
            {
                {"floe_1" , "floatingPlate_1" },
                {"floe_2" , "floatingPlate_1" },
                {"floe_3" , "floatingPlate_1" },
                {"floe_4" , "floatingPlate_2" },
                {"floe_5" , "floatingPlate_2" },
                {"floe_6" , "floatingPlate_2" },
                {"floe_7" , "floatingPlate_3" },
                {"floe_8" , "floatingPlate_3" },
                {"floe_9" , "floatingPlate_3" },
                {"floe_10", "rShoreside" },
                {"floe_11", "rShoreside" },
                {"floe_12", "rShoreside" }
            };
            
            // The three registries start empty and are filled at runtime by the Set methods.
            _floeMap = new Dictionary<string, Floe>();
            _floatingPlateMap = new Dictionary<string,FloatingPlate>();
            _termial = new Dictionary<string, object>();
        }
       
        ///////////////////////////////////////////////////
        /// 属性Instance函数
        ///////////////////////////////////////////////////
        public static GameDataMgr Instance
        {
            // Returns the static instance created when the class is first used; the setter has an
            // empty body, so assigning through it changes nothing.
            get
            {
                return _instance;
            }
            private set{}
        }
        
        ///////////////////////////////////////////////////
        /// OnInit函数
        ///////////////////////////////////////////////////
        public void OnInit()
        {
            // The dictionaries are replaced rather than cleared, so a caller still holding the map
            // from GetFloeMap keeps the old contents.
            _floeMap = new Dictionary<string, Floe>();
            _floatingPlateMap = new Dictionary<string,FloatingPlate>();
            _termial = new Dictionary<string, object>();
        }
        
        ///////////////////////////////////////////////////
        /// Init函数
        ///////////////////////////////////////////////////
        public void Init(cs_BonusRewardEvlaTra bonus, ScoreMove scoreMove, ScoreBoard scoreBoard, Splash splash, EvlaTra.PointBehavior.Point point)
        {
            // 放在类中(如ScoreBoard)就是为了逻辑能接触到
            _bonus = bonus;
            _scoreMove = scoreMove;
            _scoreBoard = scoreBoard;
            _splash = splash;
            _point = point;
        }
        
        ///////////////////////////////////////////////////
        /// Play函数
        ///////////////////////////////////////////////////
        public void Play()
        {
            // These are the first group of floes. All three must be registered through SetFloeMap
            // first, because GetFloe returns null for a missing name and the loop calls methods on
            // the result.
            string[] shorsideName = new string[]{"floe_1","floe_2","floe_3"};
            foreach(var name in shorsideName)
            {
                Floe floe = GetFloe(name);
                floe.SetColliderAct(true);
                floe.SetFloeColorActive(true);
            }
        }
        
        ///////////////////////////////////////////////////
        /// Reset函数
        ///////////////////////////////////////////////////
        public void Reset()
        {
            // Resets every registered floe in dictionary order. The registries, plates and stored
            // items stay in place; OnInit is what empties them.
            foreach(KeyValuePair<string,Floe> item in _floeMap)
            {
                Floe floe = item.Value;
                floe.Reset();
            }
        }
        
        public void ShowPoint()
        {
            _point.Show();
        }
        
        public void HidePoint()
        {
            _point.Hide();
        }
        
        public void ScoreBoardShow()
        {
            // Plays the BONUS_1 sound first, then shows the bonus helper's cumulative score on the
            // score board.
            MusicPlay((int)MUSIC_DEF.BONUS_1);
            Debug.Log("ScoreBoardShow()");
            _scoreBoard.ShowScore(_bonus.GetCumScore);
        }
        
        /// <summary>
        /// Passes straight through to the bonus helper; this getter and the two after it need Init
        /// to have run.
        /// </summary>
        public int GetBonusRewardScriptResult()
        {
            return _bonus.GetScriptResult;
        }
        
        public int GetBonusRewardFloeScore()
        {
            return _bonus.GetFloeRewardScore();
        }
        
        public int GetBonusRewardNearbyFloeScore()
        {
            return _bonus.GetNearbyScore;
        }
        
        /// <summary>
        /// Keeps the first plate registered under a name and ignores later calls with the same name
        /// without logging, unlike SetTerimal.
        /// </summary>
        public void SetFloatingPlateMap(string name, FloatingPlate floatingPlate)
        {
            if(!_floatingPlateMap.ContainsKey(name))
            {
                _floatingPlateMap.Add(name,floatingPlate);
            }
        }
        
        /// <summary>
        /// Returns null instead of throwing for an unregistered name.
        /// </summary>
        public Floe GetFloe(string name)
        {
            if(_floeMap.ContainsKey(name))
            {
                return _floeMap[name];
            }
            else
            {
                return null;
            }
        }
        
        public void SetFloeMap(string name,Floe floe)
        {
            if(!_floeMap.ContainsKey(name))
            {
                _floeMap.Add(name,floe);
            }
        }
        
        /// <summary>
        /// Takes a floe name, not a plate name. It maps the floe through _terminalMap, so floe_5
        /// gives floatingPlate_2, then looks that plate up among registered plates and returns null
        /// if none is registered. A name missing from _terminalMap makes the dictionary indexer
        /// throw KeyNotFoundException.
        /// </summary>
        public FloatingPlate GetFloatingPlate(string name)
        {   
            string terminalName = _terminalMap[name];
            if(_floatingPlateMap.ContainsKey(terminalName))
            {                            
                
                return _floatingPlateMap[terminalName];
            }
            else
            {

                return null;
            }
        }
        
        /// <summary>
        /// Reports a duplicate key with Debug.LogError and leaves the existing value in place, so a
        /// second object never replaces the first.
        /// </summary>
        public void SetTerimal(string key, object obj)
        {
            if(!_termial.ContainsKey(key))
            {
                _termial.Add(key,obj);
            }
            else
            {
                Debug.LogError(string.Format("key({0}) is duplicate not unique",key));
            }
        }

        /// <summary>
        /// A missing key logs an error and returns null rather than throwing.
        /// </summary>
        public object GetTerimal(string key)
        {
            if(_termial.ContainsKey(key))
            {
                return _termial[key];
            }
            else
            {
                Debug.LogError(string.Format("key({0}) not in termial dic",key));
                return null;
            }
        }
        
        /// <summary>
        /// Returns the live dictionary, so changes made by the caller change the registry. After
        /// OnInit the returned reference no longer sees new registrations.
        /// </summary>
        public Dictionary<string, Floe> GetFloeMap()
        {
            return _floeMap;
        }
        
        /// <summary>
        /// Returns the stored array itself, so writing to its elements changes the table for every
        /// later caller; an unknown name logs an error and returns null.
        /// </summary>
        public string[] GetFloeNearby(string floeName)
        {
            if(_floeNearby.ContainsKey(floeName))
            {
                return _floeNearby[floeName];
            }
            else
            {
                Debug.LogError(string.Format("floeName({0}) not a key",floeName));
                return null;
            }
        }
        
        /// <summary>
        /// The key check uses _floeNearby while the value comes from _floeNearbyShake; both tables
        /// hold the same twelve floe names, so any name that passes the check is found.
        /// </summary>
        public object[] GetFloeNearbyShake(string floeName)
        {
            if(_floeNearby.ContainsKey(floeName))
            {
                return _floeNearbyShake[floeName];
            }
            else
            {
                Debug.LogError(string.Format("GetFloeNearbyShake({0}) not a key",floeName));
                return null;
            }
        }
        
        /// <summary>
        /// Only floatingPlate_1 to floatingPlate_3 are keys; any other name logs an error and
        /// returns null.
        /// </summary>
        public string[] GetFloatingPlateFloeNearby(string floatingPlateName)
        {
            if(_floatingPlateNearby.ContainsKey(floatingPlateName))
            {
                return _floatingPlateNearby[floatingPlateName];
            }
            else
            {
                Debug.LogError(string.Format("floatingPlateName({0}) not a key",floatingPlateName));
                return null;
            }
        }
        
        /// <summary>
        /// Forwards the object and score to the ScoreMove helper set by Init.
        /// </summary>
        public void ScoreMove(GameObject gObj, int score)
        {
            _scoreMove.ShowScore(gObj, score);
        }
        
        ///////////////////////////////////////////////////
        /// 播放音樂函數
        ///////////////////////////////////////////////////
        public void MusicPlay(int musicDef)
        {
            // Each matched case plays the clip named bonus_ followed by the integer value of the
            // matched MUSIC_DEF member; any other value plays nothing.
            switch(musicDef)
            {
                    case (int)MUSIC_DEF.BONUS_1:
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",(int)MUSIC_DEF.BONUS_1),false);
                break;
                    case (int)MUSIC_DEF.BONUS_2:
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",(int)MUSIC_DEF.BONUS_2),false);
                break;
                    case (int)MUSIC_DEF.BONUS_3:
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",(int)MUSIC_DEF.BONUS_3),false);
                break;
                    case (int)MUSIC_DEF.BONUS_4:
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",(int)MUSIC_DEF.BONUS_4),false);
                break;
                    case (int)MUSIC_DEF.BONUS_5:
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",(int)MUSIC_DEF.BONUS_5),false);
                break;
            }
        }

        /// <summary>
        /// Goes through the global audio manager reached from cs_main rather than through any
        /// helper set by Init.
        /// </summary>
        public void MusicClosed()
        {
            cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
        }
        
        ///////////////////////////////////////////////////
        /// 播放水花函數
        ///////////////////////////////////////////////////
        public void PlaySplash(GameObject parent)
        {
            // Forwards to the Splash helper, which places its droplets from the parent's local
            // position.
            _splash.Play(parent);
        }
        
        // 宣告一個靜態變量用來存儲類的實例
        private static readonly GameDataMgr _instance = new GameDataMgr();
    }
}
