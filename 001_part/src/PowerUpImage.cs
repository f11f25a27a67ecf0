using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows the magnet sprite when the bomb has the magnet power-up at scene start.
/// </summary>
public class PowerUpImage : MonoBehaviour {

    private Image powerUpImage;
    public Sprite MagnetImage;
	// Use this for initialization
	void Start () {
        powerUpImage = GetComponent<Image>();
        if (Game.bom.isMagnet)
            powerUpImage.sprite = MagnetImage;
    }
	
	// Update is called once per frame
	void Update () {
	}
}
