using UnityEngine;
/// <summary>
/// Every callback here is empty, so this component adds no behaviour.
/// </summary>
public class UIGController : MonoBehaviour
{
    public UIGController()
    {

    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
