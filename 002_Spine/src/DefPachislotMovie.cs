using System.Collections.Generic;

/// <summary>
/// 不要將沒在使用的檔案ID加入字典
/// </summary>
class DefPachislotMovie
{
	//<id, file paths>
	public static readonly Dictionary<string, string[]> ID = new Dictionary<string, string[]>()
	{
		{ "pachislot",  new string[] {
				"xiyufight_bell_n",
				"xiyufight_bell_p",
				"xiyufight_cherry_n",
				"xiyufight_cherry_p",
				"xiyufight_gogin_n",
				"xiyufight_gogin_p",
				"xiyufight_goku_n",
				"xiyufight_goku_p",
				"xiyufight_main_n",
				"xiyufight_main_p",
				"xiyufight_melon_n",
				"xiyufight_melon_p",
				"xiyufight_opening_p",
				"xiyufight_pig_n",
				"xiyufight_pig_p",
				"xiyufight_replay_n"
			}
		}
	};
}
