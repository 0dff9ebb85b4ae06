/*
 * Offsets the render queue of every shared material found on this object and its children at
 * Awake, reapplied each frame and also in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class SetRenderQueue : MonoBehaviour 
{
    public int mRendererQueue;
    Renderer[] mRd = null;
    List<Material> mMaterialList = new List<Material>();
    
	void Awake () 
    {
        mRd = GetComponentsInChildren<Renderer>();
        if (mRd != null && mRd.Length > 0)
        {
            foreach (Renderer tRd in mRd)
            {
                if (tRd != null && tRd.sharedMaterials != null && tRd.sharedMaterials.Length > 0)
                {
                    foreach (Material tMat in tRd.sharedMaterials)
                    {
                        mMaterialList.Add(tMat);
                    }
                }
            }
        }
	}

    void Update()
    {
        foreach (Material tMat in mMaterialList)
        {
            // Example: a shader queue of 3000 with mRendererQueue 5 gives 3005; shared materials
            // mean every renderer using them changes too.
            tMat.renderQueue = tMat.shader.renderQueue + mRendererQueue;
        }
    }
}
