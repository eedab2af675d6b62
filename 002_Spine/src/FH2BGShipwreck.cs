/*
 * Shipwreck background whose damage shows in stages. The constructor finds the root by path, binds
 * three crack objects and two overlay objects beneath it, then hides the root. SetMainLevel
 * chooses which of those five sit at their rest position and which are pushed 100 units along
 * local z. It plays a screen shake for levels 1 to 3 and records the level for GetMainLevel.
 */
using UnityEngine;

public class FH2BGShipwreck : FH2BackgroundBase{

	/// <summary>
	/// Crack stages, bound by child path in the constructor. At most one of them is at rest for any
	/// handled level.
	/// </summary>
	private GameObject _crackLv1;
	private GameObject _crackLv2;
	private GameObject _crackLv3;
    /// <summary>
    /// Overlay pieces: the first is at rest from level 2, the second only at level 3.
    /// </summary>
    private GameObject _crUp1;
    private GameObject _crUp2;

    public FH2BGShipwreck(string path)
    {
        _main = GameObject.Find( path );

        _crackLv1 = GMethod.bindGameObject(_main, "plate_loop/plate_break/scene03_crack_01");
        _crackLv2 = GMethod.bindGameObject(_main, "plate_loop/plate_break/scene03_crack_02");
        _crackLv3 = GMethod.bindGameObject(_main, "plate_loop/plate_break/scene03_crack_03");
        _crUp1 = GMethod.bindGameObject(_main, "cr_up/scene03_cr_01");
        _crUp2 = GMethod.bindGameObject(_main, "cr_up/scene03_cr_02");
        
        OnHide();
    }

    public override void ChangeScene() { }

    public override void OnDestory() { }

    public override void ReState() { }

    public override void SetMainLevel(int level)
    {
        switch (level)
        {
            // Level 0 pushes all five objects to z 100, so no damage is at rest, and it plays no
            // shake.
            case 0:
                _crackLv1.transform.localPosition = new Vector3(0f, 0f, 100f);
                _crackLv2.transform.localPosition = new Vector3(0f, 0f, 100f);
                _crackLv3.transform.localPosition = new Vector3(0f, 0f, 100f);
                _crUp1.transform.localPosition = new Vector3(0f, 0f, 100f);
                _crUp2.transform.localPosition = new Vector3(0f, 0f, 100f);
                break;
            // Each damaged level puts just one crack stage at z 0.
            case 1:
                _crackLv1.transform.localPosition = new Vector3(0f, 0f, 0f);
                _crackLv2.transform.localPosition = new Vector3(0f, 0f, 100f);
                _crackLv3.transform.localPosition = new Vector3(0f, 0f, 100f);
                _crUp1.transform.localPosition = new Vector3(0f, 0f, 100f);
                _crUp2.transform.localPosition = new Vector3(0f, 0f, 100f);
                // Levels 1, 2 and 3 use the same shake parameters.
                FH2Tool.PlayShake(new Vector3(8, 5, 0), Vector3.zero, 0.1f, 4);
                break;
            case 2:
                _crackLv1.transform.localPosition = new Vector3(0f, 0f, 100f);
                _crackLv2.transform.localPosition = new Vector3(0f, 0f, 0f);
                _crackLv3.transform.localPosition = new Vector3(0f, 0f, 100f);
                _crUp1.transform.localPosition = new Vector3(0f, 0f, 0f);
                _crUp2.transform.localPosition = new Vector3(0f, 0f, 100f);
                FH2Tool.PlayShake(new Vector3(8, 5, 0), Vector3.zero, 0.1f, 4);
                break;
            // Overlays accumulate: level 3 keeps both of them at rest, where level 2 kept only the
            // first.
            case 3:
                _crackLv1.transform.localPosition = new Vector3(0f, 0f, 100f);
                _crackLv2.transform.localPosition = new Vector3(0f, 0f, 100f);
                _crackLv3.transform.localPosition = new Vector3(0f, 0f, 0f);
                _crUp1.transform.localPosition = new Vector3(0f, 0f, 0f);
                _crUp2.transform.localPosition = new Vector3(0f, 0f, 0f);
                FH2Tool.PlayShake(new Vector3(8, 5, 0), Vector3.zero, 0.1f, 4);
                break;
        }

        // This is stored even for levels outside 0 to 3. Those levels leave the objects where they
        // were, so GetMainLevel can report a level that the visuals don't show.
        _mainlv = level;
    }
}
