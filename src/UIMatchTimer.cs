/*
 * Counts a label down from the time given to Show, shown as minutes and seconds. In multiplayer it
 * also sends a time request through the network manager whenever sendTimer is ready.
 */
using UnityEngine;
public class UIMatchTimer : MonoBehaviour
{		
		UILabel label;
		int counter;
		Timer timer = new Timer(1f);
		Timer sendTimer = new Timer(5f);
		void Awake()
		{
				label = this.GetComponent<UILabel>();
		}
		
		// Use this for initialization
		void Start ()
		{
				timer.SetTimer(1f, true);
		}
		
		// Update is called once per frame
		void Update ()
		{
						if (timer.Ready()) {
								timer.Do();
								// The value is shown before it is decremented, so 0 appears once
								// as 00:00. Once counter drops to -1 the label stops changing.
								if(counter >= 0)
								{
										label.text = GetTime(counter);
										counter --;
								}
								
								// sendTimer is only polled inside the tick above, so it is checked
								// no more often than timer becomes ready.
								if(sendTimer.Ready()){
										sendTimer.Do();
										
										if(GameApp.GetInstance().GetGameMode().IsMultiPlayer()){
												SendVSTimeRequest request = new SendVSTimeRequest();
												GameApp.GetInstance().GetNetworkManager().SendRequest(request);
										}
								}
						}
		}
		
		public void Show(int leftTime)
		{
				counter = leftTime;
				gameObject.SetActive(true);
				label.text = GetTime(counter);	
				sendTimer.SetTimer(3f, false);
		}
		
		string GetTime(int count)
		{
				int min,sec;
				min = count/60;
				sec = count%60;
				// For example, 125 gives min 2 and sec 5, formatted as 02:05. Minutes are not
				// capped, so 6000 gives 100:00.
				return string.Format("{0:d2}:{1:d2}", min, sec);
		}
		
		public void Hide()
		{
				gameObject.SetActive(false);
		}
}
