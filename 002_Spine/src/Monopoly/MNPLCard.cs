/*
 * Serializable card record holding integer fields for seat, type, action and its parameter, plus
 * two text variants.
 */
using System;
using UnityEngine;

namespace Monopoly {
    [Serializable]
    public class MNPLCard {
        public int ID;
        public int SeatID;
        public int Type;
        public int Back;
        public int Act;
        public int ActParam;
        public int SelectType;
        public int FuncCatagory;
        public int MiniIcon;
        public int Sound;
        public string TextTW;
        public string TextUS;
    } //MNPLCard
} //namespace Monopoly
