/*
 * Each physics step, moves this object's y toward the Bomba-tagged object's y, only while that y
 * is strictly between -8 and 12.
 */
using UnityEngine;
using System.Collections;

public class TweenMshSh8aaaaaaaaal : MonoBehaviour {
	GameObject bomba;
	/// <summary>
	/// Shared tween options; only the y entry is rewritten after Start.
	/// </summary>
	Hashtable ht = new Hashtable();
	public float time = 0.000001f;
	// Use this for initialization
	void Start () {
		bomba = GameObject.FindGameObjectWithTag ("Bomba");
		ht.Add ("y", bomba.transform.position.y);
		ht.Add ("easetype", iTween.EaseType.easeInOutSine);
		ht.Add ("delay", 0);
		ht.Add("time", time);
	}
	
	void FixedUpdate () {
		if (bomba) 
		{
			ht ["y"] = bomba.transform.position.y;
			if (bomba.transform.position.y > -8f) 
			{
				if (bomba.transform.position.y < 12f) 
				{
					iTween.MoveTo (this.gameObject, ht);
				}
			}
		}	
	}
}
