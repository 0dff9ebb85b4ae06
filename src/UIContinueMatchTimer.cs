/*
 * Counts down on a label once a second after SetLeftTimer. It shows either the continue-match text
 * with the seconds left, or the no-player text with a count and the seconds.
 */
using UnityEngine;

public class UIContinueMatchTimer : MonoBehaviour {

	private Timer timer = new Timer(1);
	private UILabel label;
	private int	leftTimer;
	private bool isContinue;
	private int	venusCount;
	
	private string localStrContinue;
	private string localStrQuit;

	private void Awake () {
		label = GetComponent(typeof(UILabel)) as UILabel;

		localStrContinue = LocalizationManager.GetInstance().GetString("MSG_CONTINUE_MATCH");
		localStrQuit = LocalizationManager.GetInstance().GetString("MSG_NET_NOPLAYER");
	}
	
	void  Start (){
	}
	
	void  Update (){
		// The count runs down to zero inclusive: a start of 3 shows 3, 2, 1, 0, then leftTimer
		// becomes -1 and updates stop with 0 on the label.
		if ( leftTimer >= 0)
        {
			if (timer.Ready())
            {
				timer.Do();
				
				if (isContinue)
				{
					string str = string.Format(localStrContinue, leftTimer);
					label.text = str;
				}
				else
				{
					// The quit text takes venusCount as {0} and the seconds left as {1}.
					string str = string.Format(localStrQuit, venusCount, leftTimer);
					label.text = str;
				}			

				leftTimer--;
			}
		}
	}
	public void SetLeftTimer(int left, bool _continue, int count)
    {
		leftTimer = left;
		venusCount = count;
		isContinue = _continue;
		
		timer.SetTimer(1.0f, true); //init cd		
	}
}
