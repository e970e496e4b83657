using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class oil_track : MonoBehaviour
{
	public car CarScript;
	public Transform OilTrackTransform;
	private Array oil_tracks;
	/// <summary>
	/// Starts at 1, so no track is left while the timer is above 1.
	/// </summary>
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
		if (CarScript.MainScript.getGameState() == "running")
		{
			oil_timer = CarScript.getOilTimer();
			// A new skid starts: the tracks begin again from the top of the oil timer.
			if (oil_timer > latest_oil_set)
			{
				oil_tracks_tracker = 1f;
			}
			// Leaves a track at the car's place and heading at each tenth of the oil timer.
			if (oil_timer > 0 && oil_timer <= oil_tracks_tracker)
			{
				oil_tracks.push(Instantiate(OilTrackTransform, transform.position, GameObject.Find("car_sprite").transform.rotation));
				latest_oil_set = oil_timer;
				// The next track waits until the timer is 0.1 lower: at 0.85 the next mark becomes
				// 0.75.
				oil_tracks_tracker = oil_timer - 0.1f;
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
