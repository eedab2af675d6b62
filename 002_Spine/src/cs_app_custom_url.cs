/*
 * Overrides the AppCustomUrl scheme list, returning a new list of four scheme strings on each
 * call.
 */
using UjShared;
using System.Collections.Generic;

public class cs_app_custom_url : AppCustomUrl
{
	protected override List<string> GetAppSchemeList()
	{
		List<string> keys = new List<string>();

		keys.Add("letsvegascasino");
		keys.Add("fbYOUR_FACEBOOK_APP_ID_1");
		keys.Add("fbYOUR_FACEBOOK_APP_ID_2");
		keys.Add("fbYOUR_FACEBOOK_APP_ID_3");

		return keys;
	}
}
