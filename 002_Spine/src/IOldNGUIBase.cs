/*
 * Contract for an older NGUI panel: create it by name id, destroy it, read its visibility and
 * handle escape.
 */
using UnityEngine;

public interface IOldNGUIBase
{
	void create(string nameID = "", bool createFinish = true);

	void destroy();

	bool visible { get; }

	void EscapeHandle();
}
