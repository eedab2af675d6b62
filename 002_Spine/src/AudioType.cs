/// <summary>
/// Free spin music of the slot tables (audio manager index).
/// </summary>
public enum AudioType
{
	AUDIO_Free_LOOP = cs_audio_manager.BackgroundMusic_FEATURE,
	AUDIO_Free_SpinEnd = 5,
}
