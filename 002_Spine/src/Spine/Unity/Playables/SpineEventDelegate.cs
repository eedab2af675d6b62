/*
 * Callback that receives one Spine animation Event.
 */
namespace Spine.Unity.Playables
{
	public delegate void SpineEventDelegate(Event e);
}
