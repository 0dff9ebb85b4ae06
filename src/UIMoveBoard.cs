/*
 * Slides a left and a right board in from the screen edges whenever the object is enabled. Before
 * playing both tweens, it picks their start and end points from the screen's aspect ratio.
 */
using UnityEngine;

public class UIMoveBoard : MonoBehaviour {
    public TweenPosition leftTweenPosition;
    public TweenPosition rightTweenPosition;
    private UIRoot root;
	// Use this for initialization
	void Awake () {
        root = NGUITools.FindInParents<UIRoot>(gameObject);
	}

    void Start() { 
    }
	
	// Update is called once per frame
	void Update () {
	}

    void OnEnable()
    {
        Play();
        
    }

    private void Play()
    {
        float s = (float)Screen.width/Screen.height;
        float e = 1.775f;

        // Screens wider than a ratio of 1.775 take their edges from the screen width, scaled by
        // UIRoot's active height over the screen height. For example, 2400x1080 with activeHeight
        // 720 gives rh=1/3, so the edges are at ±800 and the boards stop at ±708.
        if (s > e)
        {
            Rect rect = new Rect();
            float rh = root != null ? root.activeHeight / (float)Screen.height * 0.5f : 0.5f;
            rect.xMin = -Screen.width * rh;
            rect.xMax = -rect.xMin;
            rightTweenPosition.from = new Vector3(rect.xMax , 4.5f); ;
            leftTweenPosition.from = new Vector3(rect.xMin , 4.5f);

            rightTweenPosition.to = new Vector3(rect.xMax - 92, 4.5f);
            leftTweenPosition.to = new Vector3(rect.xMin + 92, 4.5f);
        }
        else
        {
            rightTweenPosition.from = new Vector3(617, 4.5f); ;
            leftTweenPosition.from = new Vector3(-617, 4.5f);

            rightTweenPosition.to = new Vector3(480, 4.5f);
            leftTweenPosition.to = new Vector3(-480, 4.5f);
        }

        leftTweenPosition.Reset();
        leftTweenPosition.Play(true);
        rightTweenPosition.Reset();
        rightTweenPosition.Play(true);
    }
}
