/*
 * Shows achievement ID's Progress/Goal, such as 3/10, once at Start, reading the table
 * AchivementsManager builds in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
public class AchivementProgressText : MonoBehaviour
{

    private Text Progress;
    public int ID;
    // Use this for initialization
    void Start()
    {
        Progress = GetComponent<Text>();

        Progress.text = "" + AchivementsManager.achievements[ID].Progress + "/" + AchivementsManager.achievements[ID].Goal;
    }

}
