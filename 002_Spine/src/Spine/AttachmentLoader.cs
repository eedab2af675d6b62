/*
 * Factory contract for skin attachments with one method per attachment kind, each given the skin
 * and a name. Region and mesh attachments also take a path; the other four kinds do not.
 */
namespace Spine
{
    public interface AttachmentLoader
    {
        RegionAttachment NewRegionAttachment(Skin skin, string name, string path);
        MeshAttachment NewMeshAttachment(Skin skin, string name, string path);
        BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, string name);
		PathAttachment NewPathAttachment(Skin skin, string name);
		PointAttachment NewPointAttachment(Skin skin, string name);
        ClippingAttachment NewClippingAttachment(Skin skin, string name);
    }
}
