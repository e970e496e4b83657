using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class menu : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void loadAnimation(object level)
	{
		if (RuntimeServices.EqualityOperator(level, "game"))
		{
			((SpriteRenderer)GameObject.Find("button_play_inactive").GetComponent(typeof(SpriteRenderer))).enabled = true;
			((SpriteRenderer)GameObject.Find("play_loader").GetComponent(typeof(SpriteRenderer))).enabled = true;
		}
		else if (RuntimeServices.EqualityOperator(level, "settings"))
		{
			((SpriteRenderer)GameObject.Find("button_settings_inactive").GetComponent(typeof(SpriteRenderer))).enabled = true;
			((SpriteRenderer)GameObject.Find("settings_loader").GetComponent(typeof(SpriteRenderer))).enabled = true;
		}
		else if (RuntimeServices.EqualityOperator(level, "about"))
		{
			((SpriteRenderer)GameObject.Find("button_about_inactive").GetComponent(typeof(SpriteRenderer))).enabled = true;
			((SpriteRenderer)GameObject.Find("about_loader").GetComponent(typeof(SpriteRenderer))).enabled = true;
		}
		Application.LoadLevel(Boo.Lang.Runtime.RuntimeServices.op_Addition(level, string.Empty));
	}
	
	public virtual void Main()
	{
	}
}
