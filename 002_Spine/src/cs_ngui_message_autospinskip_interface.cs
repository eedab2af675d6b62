/*
 * Implemented by win panels: one call closes the panel when allowed, the other blocks that.
 */
using UnityEngine;

/// <summary>
/// Pairs a check with a reject so a pending auto-spin skip can be declined.
/// </summary>
public interface cs_ngui_message_autospinskip_interface
{
	void rejectAutoSpinSkip();

	void checkAutoSpinSkip();
}
