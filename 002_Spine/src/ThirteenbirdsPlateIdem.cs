/// <summary>
/// Shows frames on one reel item's IconSprite and records the frame in _curIndex. setPlate shows
/// the given frame as is, while setPlateRandom chooses by slot type. Type 0 draws from
/// RandomEx.GetInt(1, 15), type 1 picks from {0, 6, 7, 8} and type 2 from {0, 3}. Any other type
/// re-shows the previous _curIndex.
/// </summary>
public class ThirteenbirdsPlateIdem : cs_nineSquare_plate_Idem
    {
        private int[] _bellSymbol = { 0, 3 };
        //用來設定隨機出現鈴鐺用，其索引值將取BonusGame配置的數值，分別是： 5bells, 4star, 3star, 2star
        private int[] _starSymbol = { 0, 6, 7, 8 };
        //用來設定隨機出現金星用。
        public override void setPlate(int slotType, int index)
        {
            IconSprite tmp = _GObj.GetComponent<IconSprite>();
            tmp.SetFrame(index);
            _curIndex = index;
        }
        public override void setPlateRandom(int slotType, bool isFuzzy)
        {
            IconSprite tmp = _GObj.GetComponent<IconSprite>();
            switch (slotType)
            {
                case 0:
                    _curIndex = RandomEx.GetInt(1, 15);//隨機獎項，不出現normal 0和白兔 1
                    break;
                case 1://開star特有類別
                    _curIndex = _starSymbol[RandomEx.GetInt(0, _starSymbol.Length)];
                    break;
                case 2://開belling特有類別
                    _curIndex = _bellSymbol[RandomEx.GetInt(0, _bellSymbol.Length)];
                    break;
            }
            
            tmp.SetFrame(_curIndex);
            
        }
    }
