/// <summary>
/// Pairs a theme ID with a VIP paytable background path, built once as
/// vip_paytable_background/{imgName}_{language}.jpg?v{vippaytable.xml version}.
/// </summary>
public class cs_xml_vippaytable_data_xml {
	private int _themeID;
	private string _name;

	public cs_xml_vippaytable_data_xml(int themeID, string imgName) {
		_themeID = themeID;
		int ver = cs_xml_data.getInstance.getVer("vippaytable.xml");
		_name = string.Format("vip_paytable_background/{0}_{1}.jpg?v{2}", imgName, GMethod.getLanguageFileNameWithSpecialCase(), ver);
	}

	public int getThemeID {
		get { return _themeID; }
	}

	public string getName {
		get { return _name; }
	}
}
