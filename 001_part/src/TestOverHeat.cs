/*
 * Shows Bomba.heatingRatio as text, refreshed every frame on this object's Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestOverHeat : MonoBehaviour
{
    Text toh;
	void Start ()
    {
        toh = GetComponent<Text>();
	}
	
	void Update ()
    {
        toh.text = Bomba.heatingRatio + string.Empty;
	}
}
