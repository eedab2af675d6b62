/*
 * Contract for a resource item with a type, name, descriptions and an icon, which can build its
 * icon control and merge with another item.
 */
using Spine.Unity;
using UnityEngine;

public interface IResourceItem
{
	ResourceItemType ResourceType { get; }

	string Name { get; }

	string Description { get; }

	string GetItemDescription { get; }

	string IconName { get; }

	UIBaseItemControl CreateIconObj(UnityEngine.GameObject parent, ResourceItemIconType iconType = ResourceItemIconType.Normal);

	bool Merge(IResourceItem item);
}
