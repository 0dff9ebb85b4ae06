/*
 * Forwards press, drag and scroll events to a UIDraggablePanel, but a drag moves the panel only
 * when the gesture's first drag step points mostly sideways. A steep first step blocks scrolling
 * until the next press.
 */
using UnityEngine;

//只允许横向拖动
[AddComponentMenu("Zombie/NGUI/Interaction/DragScrollViewHorizontal")]
public class ZombieDrageHorizontal : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;
	
	[UnityEngine.SerializeField] [UnityEngine.HideInInspector] private UIPanel panel;
	
	private bool mScroll;
	
	int dragTime = 0;
	void Awake ()
	{
		
		// A panel stored in the hidden serialized field supplies draggablePanel, with the
		// component added if the panel lacks one, and the field is then cleared.
		if (panel != null)
		{
			if (draggablePanel == null)
			{
				draggablePanel = panel.GetComponent<UIDraggablePanel>();
				if (draggablePanel == null) draggablePanel = panel.gameObject.AddComponent<UIDraggablePanel>();
			}
			panel = null;
		}
	}

    void Start()
    {
        if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
    }

    void Update () {}
    
    void OnPress (bool pressed)
    {
        if (pressed)
        {
            dragTime = 0;
            mScroll = false;
        }
        if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
        {
            draggablePanel.Press(pressed);
        }
    }

    void OnDrag (Vector2 delta)
    {
		// Atan2 gives the drag angle in radians. Sideways means within a quarter of 3.14 of zero
		// or beyond three quarters of it either way, so delta (10, 2) at about 0.2 counts and (1,
		// 10) at about 1.47 does not. Only the first step after a press (dragTime 0) can set
		// mScroll, which OnPress clears.
		float x = Mathf.Atan2(delta.y, delta.x);
		float pi = 3.14f;
		float pi_2 = pi/4;
		float pi_4 = 3 * pi / 4;
		
		// < pi/4 or > 3/4 pi or < -3/4 or > -pi/4
		if((x > -pi_2 && x < pi_2) || x > pi_4 || x < -pi_4)
		{
			// Horizontal Drag
			if(dragTime < 1)
			{
				mScroll = true;
			}				
		}
		
        if (mScroll && enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
        {
            draggablePanel.Drag();
        }
		dragTime++;
    }

    void OnScroll (float delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
        {
            draggablePanel.Scroll(delta);
        }
    }
}
