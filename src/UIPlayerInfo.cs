/*
 * Writes a player's name and numeric level into labels; a null or empty name leaves the label's
 * previous text, and SetRole leaves the role sprite as it is.
 */
using System;
using UnityEngine;

public class UIPlayerInfo : MonoBehaviour {
	public UILabel m_name;
	public UILabel m_level;
	public UISprite m_role;
	
	public void SetPlayerInfo( string name, int level, int role)
	{
		SetName(name);
		SetLevel(level);			
		SetRole(role);
	}
	
	public void SetName(string text)
	{
		if( !string.IsNullOrEmpty(text) )
		{
			m_name.text = text;	
		}
	}
	
	public void SetLevel(int level)
	{
		// Shows the bare number with no prefix, e.g. 7 becomes "7".
		m_level.text = Convert.ToString(level);
	}
	
	public void SetRole(int role)
	{
	}
	
	
}
