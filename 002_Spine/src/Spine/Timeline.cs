/*
 * Contracts for animation timelines that apply values to a skeleton between a last time and a
 * current time, collect fired events, and weight the result by alpha, a blend and a direction.
 * Bone and slot timelines also expose the index they target, and TimelineType lists the timeline
 * kinds.
 */
namespace Spine
{
	public interface Timeline
	{
		void Apply(Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha, MixBlend blend, MixDirection direction);

		int PropertyId { get; }
	}

	public interface IBoneTimeline
	{
		int BoneIndex { get; }
	}

	public interface ISlotTimeline
	{
		int SlotIndex { get; }
	}

	public enum MixBlend
	{
		Setup,
		First,
		Replace,
		Add
	}

	public enum MixDirection
	{
		In,
		Out
	}

	internal enum TimelineType
	{
		Rotate,
		Translate,
		Scale,
		Shear,
		Attachment,
		Color,
		Deform,
		Event,
		DrawOrder,
		IkConstraint,
		TransformConstraint,
		PathConstraintPosition,
		PathConstraintSpacing,
		PathConstraintMix,
		TwoColor
	}
}
