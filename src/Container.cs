using UnityEngine;

/// <summary>
/// This only holds a shader reference that can be assigned on the component.
/// </summary>
public class Container : MonoBehaviour {
    public Shader additiveColorShader;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
