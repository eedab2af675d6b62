/*
 * Contract for objects that can be updated, and constraints that add an integer Order to Update.
 */
namespace Spine
{
	public interface IUpdatable
	{
		void Update();
	}

	public interface IConstraint : IUpdatable
	{
		int Order { get; }
	}
}
