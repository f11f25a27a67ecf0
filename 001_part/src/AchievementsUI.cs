using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows an unlocked achievement's name and prize.
/// </summary>
public class AchievementsUI : MonoBehaviour
{
    public Text Name;
    public Text Prize;

    public void NewAchievement(string name, string prize, int id)
    {
        Name.text = name;
        Prize.text = prize;
    }
}
