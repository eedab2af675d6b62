/*
 * Holds blackjack player data; its only member is an empty constructor.
 */
using UnityEngine;

namespace blackjackData
{
// 個人資訊
	public class cs_blackjack_player_data {
		public cs_blackjack_player_data(){
			
		}
	}
}
