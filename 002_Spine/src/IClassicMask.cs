/*
 * Contract that supplies mask paths and a slot game name, and applies a material across three
 * GameObjects.
 */
using UnityEngine;

public interface IClassicMask
{
	string getPathMainMask();

	string getSlotGameName();

	string getPathOtherMask();

	void setMaterial(GameObject go_tag, GameObject go_other, GameObject go_mat);
}
