using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class oil_track : MonoBehaviour
{
	public car CarScript;
	public Transform OilTrackTransform;
	private Array oil_tracks;
	private float oil_tracks_tracker = 1f;
	private float latest_oil_set;
	private float oil_timer;
	
	public virtual void Start()
	{
		CarScript = (car)GameObject.Find("car").GetComponent("car");
		oil_tracks = new Array();
	}
	
	public virtual void Update()
	{

	}
	
	public virtual void Main()
	{
	}
}
