using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds mission texts, the canvas and the explosion prefab. Its callbacks do nothing yet.
/// </summary>
public class BombaDestroy : MonoBehaviour {
    public Text Mission1, Mission2, Mission3;
    
    public Canvas Can;
    public GameObject exp;
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}

    void OnDestroy()
    {
    }
}
