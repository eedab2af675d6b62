/// <summary>
/// One promotion announcement from announce.xml. It stores a versioned background-image path, an
/// optional location list, rule parameters and level, app-type and login-type limits. The isInThis
/// methods test a player against these limits, and -1 or an empty list matches anything.
/// </summary>
public class cs_announce_data_xml {
	private string _name;
	private string[] _loc;
	private int _kind;
	private int[] _rule_param;
	private uint _minlevel = 1;
	private uint _maxlevel = 999;
	private int _appType = -1;
	private int _loginType = -1;

	public cs_announce_data_xml(string name, int appType, int loginType, int minLevel, int maxLevel, int kind) {
		int ver = cs_xml_data.getInstance.getVer("announce.xml");
		// Example: name "promo", language part L and version 3 give
		// "promotion_background/promo_L.jpg?v3".
		_name = string.Format("promotion_background/{0}_{1}.jpg?v{2}", name, GMethod.getLanguageFileNameWithSpecialCase(), ver);
		// The cast is unchecked by default, so a negative level wraps to a very large uint.
		_minlevel = (uint)minLevel;
		_maxlevel = (uint)maxLevel;
		_appType = appType;
		_loginType = loginType;
		_kind = kind;
	}

	/// <summary>
	/// Sets only the minimum level; the maximum stays 999, and app type and login type stay -1,
	/// which matches all.
	/// </summary>
	public cs_announce_data_xml(string name, int level, int kind) {
		int ver = cs_xml_data.getInstance.getVer("announce.xml");
		_name = string.Format("promotion_background/{0}_{1}.jpg?v{2}", name, GMethod.getLanguageFileNameWithSpecialCase(), ver);
		_minlevel = (uint)level;
		_kind = kind;
	}

	public string getName {
		get { return _name; }
	}

	public int getKind {
		get { return _kind; }
	}

	public int getRuleParam(int index) {
		// Throws NullReferenceException if initRuleParam was never called; a negative index also
		// throws.
		if (index < _rule_param.Length) {
			return _rule_param[index];
		}
		return 0;
	}

	public void initLoc(string[] p) {
		_loc = new string[p.Length];
		for (int i = 0; i < p.Length; i++) {
			_loc[i] = p[i];
		}
	}

	public void initRuleParam(int p1, int p2) {
		_rule_param = new int[2];
		_rule_param[0] = p1;
		_rule_param[1] = p2;
	}

	public bool isInThisLevel(uint level) {
		// Both bounds are inclusive; with the defaults, level 0 fails and levels 1 to 999 pass.
		if (level >= _minlevel && level <= _maxlevel) {
			return true;
		}
		return false;
	}

	public bool isInThisAppType(int appType) {
		if (_appType == -1) {
			return true;
		}
		if (_appType == appType) {
			return true;
		}
		return false;
	}

	public bool isInThisLoginType(int loginType) {
		if (_loginType == -1) {
			return true;
		}
		if (_loginType == loginType) {
			return true;
		}
		// A stored login type of 0 also accepts an incoming type of 1.
		if (_loginType == 0 && loginType == 1) {
			return true;
		}
		return false;
	}

	public bool isInThisLoc(string loc) {
		// An unset or empty location list matches every location. The comparison is exact and
		// case-sensitive.
		if (_loc == null || _loc.Length == 0) {
			return true;
		}
		for (int i = 0; i < _loc.Length; i++) {
			if (_loc[i].Equals(loc)) {
				return true;
			}
		}
		return false;
	}
}
