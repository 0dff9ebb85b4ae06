/*
 * Steps through a story made of segments, each a sprite with a list of localization ids shown one
 * at a time in a label. Awake hides every sprite and shows the first line. OnNext moves to the
 * next line, then to the next segment with its sprite. After the last line of the last segment,
 * OnSkip hands off to the single-player page.
 */
using UnityEngine;

[System.Serializable]
public class StorySegment
{
	public UISprite mSprite;
	public string[] mLocIds;
}

public class StorySwitchManager : SwitchMange 
{
	public UILabel mLabel;
	
	public StorySegment[] mSegments;
	
	private int mSegmentIndex;
	private int mLocIdIndex;
	private GameObject mLastSprite;
	
	void Awake()
	{
		foreach( StorySegment temp in mSegments )
		{
			temp.mSprite.gameObject.SetActive( false );
		}
		
		ShowNext( false );
	}
	
	public void OnNext()
	{
		if( mLocIdIndex == mSegments[mSegmentIndex].mLocIds.Length-1 )
		{//本段落已经是最后一话
			if( mSegmentIndex == mSegments.Length-1 )
			{//本章节已经是最后一段落
				OnSkip();
			}
			else
			{
				mSegmentIndex++;
				mLocIdIndex = 0;
				
				ShowNext( true );
			}
		}
		else
		{
			mLocIdIndex++;
			
			ShowNext( false );
		}
	}
	
	public void OnSkip()
	{
		PageSwitch.GetInstance().HandleMessage( PageMessage.PageMulti_SinglePlayerMode, gameObject );
	}
	
	private void ShowNext( bool changeSprite )
	{
		// The previous sprite is hidden only when the segment changes, so within a segment it
		// stays visible.
		if( mLastSprite != null && changeSprite )
		{
			mLastSprite.SetActive( false );
		}
		
		mLastSprite = mSegments[mSegmentIndex].mSprite.gameObject;
		mLastSprite.SetActive( true );
		
		//设置剧情文字
		mLabel.text = LocalizationManager.GetInstance().GetString( mSegments[mSegmentIndex].mLocIds[mLocIdIndex] );
		
	}
	
	public override void Show()
	{
		base.Show();
	}
	
	public override void Hide()
	{
		base.Hide();
	}
}
