/*
 * Switches from the menu to a named scene, first turning on a pressed-button sprite and a loader
 * sprite for the game, settings and about scenes.
 */
using System;
using UnityEngine;

[Serializable]
public class menu : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void loadAnimation(string level)
	{
		// Any other name skips the sprites but still loads that scene; the Find results are used
		// directly, so each listed object must exist in the scene.
		if (level == "game")
		{
			((SpriteRenderer)GameObject.Find("button_play_inactive").GetComponent(typeof(SpriteRenderer))).enabled = true;
			((SpriteRenderer)GameObject.Find("play_loader").GetComponent(typeof(SpriteRenderer))).enabled = true;
		}
		else if (level == "settings")
		{
			((SpriteRenderer)GameObject.Find("button_settings_inactive").GetComponent(typeof(SpriteRenderer))).enabled = true;
			((SpriteRenderer)GameObject.Find("settings_loader").GetComponent(typeof(SpriteRenderer))).enabled = true;
		}
		else if (level == "about")
		{
			((SpriteRenderer)GameObject.Find("button_about_inactive").GetComponent(typeof(SpriteRenderer))).enabled = true;
			((SpriteRenderer)GameObject.Find("about_loader").GetComponent(typeof(SpriteRenderer))).enabled = true;
		}
		Application.LoadLevel(level);
	}
	
	public virtual void Main()
	{
	}
}
