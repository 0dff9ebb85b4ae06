/*
 * Fills the credits screen's localized titles and names once on Awake, and restarts its position
 * tween each time the object is enabled.
 */
using UnityEngine;

public class CreditName : MonoBehaviour {
	
	/// <summary>
	/// At least eight entries are expected, in this order: producer, programmer, designer, artist,
	/// animator, concept art, UI, contact. Each entry's name array must be long enough for the
	/// detail lines set below: four for index 1, three for index 3, two for indexes 2 and 4, and
	/// one for the others.
	/// </summary>
	public ItemMange[] Item;
	public TweenPosition TweenPosition;
	// Use this for initialization
	void Awake () {
		LocalizationManager manager = LocalizationManager.GetInstance();
		Item[0].Title.text = manager.GetString("CRE_PRODUCER_TITLE");
		Item[1].Title.text = manager.GetString("CRE_PROGARMMER_TITLE");
		Item[2].Title.text = manager.GetString("CRE_DESIGNER_TITLE");
		Item[3].Title.text = manager.GetString("CRE_ARTIST_TITLE");
		Item[4].Title.text = manager.GetString("CRE_ANIMATOR_TITLE");
		Item[5].Title.text = manager.GetString("CRE_CONCEPTART_TITLE");
		Item[6].Title.text = manager.GetString("CRE_UI_TITLE");
		Item[7].Title.text = manager.GetString("CRE_CONTACT_TITLE");
		
		Item[0].name[0].text = manager.GetString("CRE_PRODUCER_DETAIL");
		
		Item[1].name[0].text = manager.GetString("CRE_PROGARMMER_DETAIL1");
		Item[1].name[1].text = manager.GetString("CRE_PROGARMMER_DETAIL2");
		Item[1].name[2].text = manager.GetString("CRE_PROGARMMER_DETAIL3");
		Item[1].name[3].text = manager.GetString("CRE_PROGARMMER_DETAIL4");
		
		Item[2].name[0].text = manager.GetString("CRE_DESIGNER_DETAIL1");
		Item[2].name[1].text = manager.GetString("CRE_DESIGNER_DETAIL2");
		
		Item[3].name[0].text = manager.GetString("CRE_ARTIST_DETAIL1");
		Item[3].name[1].text = manager.GetString("CRE_ARTIST_DETAIL2");
		Item[3].name[2].text = manager.GetString("CRE_ARTIST_DETAIL3");
		
		Item[4].name[0].text = manager.GetString("CRE_ANIMATOR_DETAIL1");
		Item[4].name[1].text = manager.GetString("CRE_ANIMATOR_DETAIL2");
		
		Item[5].name[0].text = manager.GetString("CRE_CONCEPTART_DETAIL");
		
		Item[6].name[0].text = manager.GetString("CRE_UI_DETAIL");
		Item[7].name[0].text = manager.GetString("CRE_CONTACT_DETAIL");
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable()
	{
		// Resetting the tween on each enable makes the credits play from the tween's start every
		// time the screen reopens, not from where they stopped.
		TweenPosition.Reset();	
	}
}
