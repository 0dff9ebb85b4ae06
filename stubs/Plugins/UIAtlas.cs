// Stand-in for NGUI 2.x's UIAtlas (written from its callers). An atlas with a replacement hands out the
// replacement's material, so swapping the replacement swaps the texture of every sprite that uses it.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	Material mMaterial;
	UIAtlas mReplacement;

	public UIAtlas replacement { get { return mReplacement; } set { mReplacement = value; } }

	public Material spriteMaterial
	{
		get
		{
			if (mReplacement != null) return mReplacement.spriteMaterial;
			// The atlas prefab carries its material; a bare stand-in atlas makes one.
			if (mMaterial == null) mMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
			return mMaterial;
		}
		set { mMaterial = value; }
	}
}
