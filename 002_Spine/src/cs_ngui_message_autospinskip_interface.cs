using UnityEngine;

public interface cs_ngui_message_autospinskip_interface {
	void rejectAutoSpinSkip ();
	void checkAutoSpinSkip ();
}
