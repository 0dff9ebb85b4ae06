/*
 * Shows one model as a child of this transform and sets the model's Animator integer "AnimState"
 * to -1 every frame. RefreshObj takes the model from RoleBase.DuplicateRole, and
 * RefreshWithDelegate takes it from the loadPrefab delegate. Both first destroy the previous
 * model, then place the new one at zero local position and unit scale.
 */
using UnityEngine;

public class UIAssistantPos : MonoBehaviour {
	
	private GameObject go;

	public delegate GameObject LoadPrefab();
	
	public LoadPrefab loadPrefab;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(go != null)
		{
			Animator ani = go.GetComponent<Animator>();
		
		   if(ani!= null)
		   {
		   	ani.SetInteger("AnimState", -1);
		   }
		}
	}
	
	 public void RefreshObj(RoleBase roleBase)
    {
    	        //清掉旧模型
        if (null != go)
        {
            // The old model is detached before Destroy because Destroy only takes effect at the
            // end of the frame. Until then it would still count as a child, which matters for the
            // GetChild(0) lookup in DeleTitleRole.
            go.transform.parent = null;
            Destroy(go);
            go = null;
        }

   
        go = roleBase.DuplicateRole();
        if (null != go)
        {
        		go.transform.parent = this.transform;
      	      go.transform.localPosition = Vector3.zero;
      	              go.transform.localScale = Vector3.one;
        }
        
    }
	 
	 public void RefreshWithDelegate(){
    		        //清掉旧模型
        if (null != go)
        {
            go.transform.parent = null;
            Destroy(go);
            go = null;
        }
				// When no delegate is set, the old model is still removed and nothing replaces it.
				if(loadPrefab != null)
				{
				   go = loadPrefab();
				   if(null != go)
		          {
		        		go.transform.parent = this.transform;
		      	      go.transform.localPosition = Vector3.zero;
		      	      go.transform.localScale = Vector3.one;
		          }
				}
	 }
	
	public void DeleTitleRole()
	{
		// Removes only the first child, at once through DestroyImmediate; any other children stay.
		if(this.gameObject != null && this.gameObject.transform.GetChildCount() > 0)
		{
			DestroyImmediate(this.gameObject.transform.GetChild(0).gameObject);
		}
	}
}
