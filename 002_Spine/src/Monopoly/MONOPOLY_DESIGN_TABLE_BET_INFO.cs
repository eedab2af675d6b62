/*
 * Serializable record pairing an id with a long buy-in amount and two integer rule settings.
 */
using System;

namespace Monopoly {
    [Serializable]
    public class MONOPOLY_DESIGN_TABLE_BET_INFO {
        public int id;
        public long bet_buy_in;
        public int rule_buy_in;
        public int rule_rob_map;
    } //MONOPOLY_DESIGN_TABLE_BET_INFO
} //namespace Monopoly
