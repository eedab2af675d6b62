/*
 * Contracts that let components expose a skeleton, its data asset, its animation state or its
 * renderer. A buffer struct is passed to mesh generator callbacks, and skeleton animations raise
 * local, world and complete bone-update events with the animation itself as the argument.
 */
using UnityEngine;

namespace Spine
{
namespace Unity
{
	/// <summary>
	/// Delegates receive a copy of this struct, but the three arrays inside it are shared
	/// references, so writes to their elements reach the caller.
	/// </summary>
	public struct MeshGeneratorBuffers {
		public int vertexCount;
		public Vector3[] vertexBuffer;
		public Vector2[] uvBuffer;
		public Color32[] colorBuffer;

		public MeshGenerator meshGenerator;
	}
	public delegate void MeshGeneratorDelegate (MeshGeneratorBuffers buffers);
    public interface ISkeletonComponent
    {
        SkeletonDataAsset SkeletonDataAsset { get; }
        Skeleton Skeleton { get; }
    }
	public interface IAnimationStateComponent
	{
		Spine.AnimationState AnimationState { get; }
	}

    public interface IHasSkeletonComponent
    {
        ISkeletonComponent SkeletonComponent { get; }
    }

    public interface IHasSkeletonRenderer
    {
        SkeletonRenderer SkeletonRenderer { get; }
    }

    public interface IHasSkeletonDataAsset
    {
        SkeletonDataAsset SkeletonDataAsset { get; }
    }

	public interface ISkeletonAnimation
	{
		Skeleton Skeleton { get; }
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;
	}

	public delegate void UpdateBonesDelegate (ISkeletonAnimation animated);
}
}
