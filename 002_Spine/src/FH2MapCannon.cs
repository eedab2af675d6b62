/*
 * Base for weapon effects: subclasses set _weaponType, which GetWeaponType returns.
 */
using UnityEngine;

public class FH2MapCannon : MonoBehaviour {

    protected int _weaponType;
    public bool bSelf;
    public bool bSendEvent = true;

    public int GetWeaponType()
    {
        return _weaponType;
    }
}
