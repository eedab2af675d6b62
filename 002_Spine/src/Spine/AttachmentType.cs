/*
 * Attachment kinds, plus a contract for objects that hold a settable renderer object.
 */
namespace Spine
{
	public enum AttachmentType
	{
		Region,
		Boundingbox,
		Mesh,
		Linkedmesh,
		Path,
		Point,
		Clipping
	}

	public interface IHasRendererObject
	{
		object RendererObject { get; set; }
	}
}
