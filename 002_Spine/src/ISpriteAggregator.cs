/*
 * Contract for sprite packing: Aggregate receives delegates that map between GUIDs and paths and
 * load assets, and the source textures, frames and packed material are exposed afterward.
 */
using UnityEngine;

public interface ISpriteAggregator
{
	void Aggregate(PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid);

	Texture2D[] SourceTextures { get; }

	CSpriteFrame[] SpriteFrames { get; }

	Material GetPackedMaterial(out string errString);

	CSpriteFrame DefaultFrame { get; }

	void SetUVs(Rect uvs);

	GameObject gameObject { get; }

	bool DoNotTrimImages { get; }
}
