/*
 * Builds a static table of achievements in Awake, loading each one's progress from PlayerPrefs
 * under its ID, and exposes itself through the static instance so gameplay code can call
 * IncrementProgress. When an achievement first reaches its goal, the manager shows it on the UI,
 * adds its Prize to Game.GEMS, saves gems and all progress, and reports it as 100% to Social.
 * SaveProgress decides what each entry stores: running totals for cumulative achievements, and
 * only 0 or Goal for those flagged inOneGame. Readers such as AchivementProgressText and
 * BombaChain index the static array, so Awake must run before them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class AchivementsManager : MonoBehaviour
{

	#region Variables
	//Array for the achievements
	public static BombaAchievemnet[] achievements;
    public AchievementsUI UI;
	public static AchivementsManager instance;
	public int AchievementsCount;
	#endregion

	// Use this for initialization
	void Awake()
	{
		// Set first so other scripts can reach IncrementProgress and SaveProgress without holding
		// a reference.
		instance = this;
        




        //Create a array with the same size as a number of achievements
        achievements = new BombaAchievemnet[AchievementsCount];
		
		
		// Every slot gets an object before the field writes below, which would otherwise hit null
		// elements.
		for (int i = 0; i < AchievementsCount; i++)
		{
			//Assign values to the achievements
			achievements[i] = new BombaAchievemnet();
		}

		//Zero Achievement
		achievements[0].Description = "Cut the chain for the first time";
		achievements[0].Goal = 1;
		// PlayerPrefs.GetInt returns 0 for a missing key, so on first launch each achievement
		// starts at 0.
		achievements[0].Progress = PlayerPrefs.GetInt("ACHIEVEMENT_ID_BREAK");
		achievements[0].Name = "Prison Break";
		achievements[0].Prize = 10;
		// ID is used both as the PlayerPrefs key and as the id passed to Social.ReportProgress.
		achievements[0].ID = "ACHIEVEMENT_ID_BREAK";
		// With inOneGame set, SaveProgress never stores partial progress for this entry.
		achievements[0].inOneGame = true;
		//First Achievement  
		achievements[1].Description = "Pass through cage 15 times";
		achievements[1].Goal = 15;
		achievements[1].Progress = PlayerPrefs.GetInt("ACHIEVEMENT_ID_CAGE");
		achievements[1].Name = "Now You See Me";
		achievements[1].Prize = 10;
		achievements[1].ID = "ACHIEVEMENT_ID_CAGE";
		achievements[1].inOneGame = false;
		//Second Achievement
		achievements[2].Description = "Die from overheat 10 times";
		achievements[2].Goal = 10;
		achievements[2].Progress = PlayerPrefs.GetInt("ACHIEVEMENT_ID_HELLBOY");
		achievements[2].Name = "Hellboy";
		achievements[2].Prize = 10;
		achievements[2].ID = "ACHIEVEMENT_ID_HELLBOY";
		achievements[2].inOneGame = false;
		//Third Achievement
		achievements[3].Description = "Pause The Game 10 times";
		achievements[3].Goal = 10;
		achievements[3].Progress = PlayerPrefs.GetInt("ACHIEVEMENT_ID_KITKAT");
		achievements[3].Name = "Kitkat";
		achievements[3].Prize = 10;
		achievements[3].ID = "ACHIEVEMENT_ID_KITKAT";
		achievements[3].inOneGame = false;
		//Fourth Achievement
		achievements[4].Description = "Press retry 10 times";
		achievements[4].Goal = 10;
		achievements[4].Progress = PlayerPrefs.GetInt("ACHIEVEMENT_ID_LIVE_DIE_REPEAT");
		achievements[4].Name = "Live,die, repeat";
		achievements[4].Prize = 10;
		achievements[4].ID = "ACHIEVEMENT_ID_LIVE_DIE_REPEAT";
		achievements[4].inOneGame = false;
		//Fifth Achievement
		achievements[5].Description = "Defeat your First Submarine";
		achievements[5].Goal = 10;
		achievements[5].Progress = PlayerPrefs.GetInt("ACHIEVEMENT_ID_FIRST_BLOOD");
		achievements[5].Name = "First Blood";
		achievements[5].Prize = 20;
		achievements[5].ID = "ACHIEVEMENT_ID_FIRST_BLOOD";
		achievements[5].inOneGame = false;
		//Sixth Achievement
		achievements[6].Description = "Die from Submarines 10 times";
		achievements[6].Goal = 10;
		achievements[6].Progress = PlayerPrefs.GetInt("ACHIEVEMENT_ID_THIS_IS_SPARTA");
		achievements[6].Name = "This .. Is .. Sparta";
		achievements[6].Prize = 10;
		achievements[6].ID = "ACHIEVEMENT_ID_THIS_IS_SPARTA";
		achievements[6].inOneGame = false;
		//Seventh Achievement
		achievements[7].Description = "Swim using shield for 1000 Meters";
		achievements[7].Goal = 1000;
		achievements[7].Progress = PlayerPrefs.GetInt("ACHIEVEMENT_ID_FINDING_NEMO");
		achievements[7].Name = "Finding Nemo";
		achievements[7].Prize = 20;
		achievements[7].ID = "ACHIEVEMENT_ID_FINDING_NEMO";
		achievements[7].inOneGame = false;
		//Eighth Achievement
		achievements[8].Description = "Collect 20000 Coins using magnet";
		achievements[8].Goal = 20000;
		achievements[8].Progress = PlayerPrefs.GetInt("ACHIEVEMENT_ID_MAGNETO");
		achievements[8].Name = "Magneto";
		achievements[8].Prize = 20;
		achievements[8].ID = "ACHIEVEMENT_ID_MAGNETO";
		achievements[8].inOneGame = false;
		//Ninth Achievement
		achievements[9].Description = "Shoot 10000 times using unlimited tiny-bombs";
		achievements[9].Goal = 10000;
		achievements[9].Progress = PlayerPrefs.GetInt("ACHIEVEMENT_ID_KUNG_FURY");
		achievements[9].Name = "Kung fury";
		achievements[9].Prize = 20;
		achievements[9].ID = "ACHIEVEMENT_ID_KUNG_FURY";
		achievements[9].inOneGame = false;
		//Tenth Achievement
		achievements[10].Description = "Buy TinyBomb and get the shield powerup";
		achievements[10].Goal = 1;
		achievements[10].Progress = PlayerPrefs.GetInt("Eleven");
		achievements[10].Name = "invincible";
		achievements[10].Prize = 10;
		achievements[10].ID = "Eleven";
		achievements[10].inOneGame = false;
		//Thirteenth Achievement
		achievements[13].Description = "Stare at the store for 30 seconds";
		achievements[13].Goal = 30;
		achievements[13].Progress = PlayerPrefs.GetInt("Fourteen");
		achievements[13].Name = "Visitor";
		achievements[13].Prize = 20;
		achievements[13].ID = "Fourteen";
		achievements[13].inOneGame = false;
		//Eleventh Achievement
		achievements[11].Description = "Buy All Types Of TinyBombs";
		achievements[11].Goal = 3;
		achievements[11].Progress = PlayerPrefs.GetInt("Twelve");
		achievements[11].Name = "invincible";
		achievements[11].Prize = 20;
		achievements[11].ID = "Twelve";
		achievements[11].inOneGame = false;
		//Twelfth Achievement
		achievements[12].Description = "Buy your first tinybomb";
		achievements[12].Goal = 1;
		achievements[12].Progress = PlayerPrefs.GetInt("Therteen");
		achievements[12].Name = "Glorious  way";
		achievements[12].Prize = 10;
		achievements[12].ID = "Therteen";
		achievements[12].inOneGame = false;
        //Fourteenth Achievement
        achievements[14].Description = "Cut The Chain 20 Times";
        achievements[14].Goal = 20;
        achievements[14].Progress = PlayerPrefs.GetInt("ACHIEVEMENT_ID_BRAVE_HEART");
        achievements[14].Name = "Brave Heart";
        achievements[14].Prize = 20;
        achievements[14].ID = "ACHIEVEMENT_ID_BRAVE_HEART";
        achievements[14].inOneGame = false;
        //Fifteenth Achievement
		
        achievements[15].Description = "Pass Through the Stars 15 times";
        achievements[15].Goal = 20;
        achievements[15].Progress =PlayerPrefs.GetInt("ACHIEVEMENT_ID_STAR_WARS");
        achievements[15].Name = "Star Wars";
        achievements[15].Prize = 30;
        achievements[15].ID = "ACHIEVEMENT_ID_STAR_WARS";
        achievements[15].inOneGame = false;

        // Entries already at or past their goal are marked Done, which makes IncrementProgress
        // ignore them, and are reported at 100% again on every launch; the callback ignores the
        // result.
        for (int i = 0; i < AchievementsCount; i++)
        {
            // For example, stored Progress 12 against Goal 10 gives Done true; 9 against 10 leaves
            // it false.
            achievements[i].Done = achievements[i].Progress >= achievements[i].Goal;
            if(achievements[i].Done)
            {
                Social.ReportProgress(achievements[i].ID, 100.0f, (bool success) => {  });
            }
        }


    }

    /// <summary>
    /// Adds progress and, on the first crossing of Goal, shows the UI, pays Prize gems, saves the
    /// gems with the progress and reports at 100%. Calls after Done are ignored.
    /// </summary>
    public void IncrementProgress(int progress, int achievementNo)
    {
        if (!achievements[achievementNo].Done)
        {
            // Progress is not clamped: with Goal 10, Progress 8 plus 5 stores 13.
            achievements[achievementNo].Progress += progress;

            // The check comes after adding, so one large increment can finish an achievement
            // straight from 0.
            if (achievements[achievementNo].Progress >= achievements[achievementNo].Goal)
            {
                achievements[achievementNo].Done = true;
                UI.NewAchievement(achievements[achievementNo].Name, achievements[achievementNo].Prize.ToString(),achievementNo);
                Game.GEMS += achievements[achievementNo].Prize;
                Game.SaveGems();
                // SaveProgress writes every achievement, so partial progress of the others reaches
                // PlayerPrefs here as well; within this file this is the only write after Awake.
                SaveProgress();
                Social.ReportProgress(achievements[achievementNo].ID, 100.0f, (bool success) => {  });

            }
        }
    }
    

    public void SaveProgress()
	{
		for (int i = 0; i < AchievementsCount; i++)
		{
			// An unfinished inOneGame achievement is saved as 0, so its progress never carries
			// over to the next launch.
			if (achievements[i].inOneGame && !achievements[i].Done)
			{
				PlayerPrefs.SetInt(achievements[i].ID, 0);
			}
			else if (!achievements[i].inOneGame)
			{
				// Cumulative achievements store their running total, done or not, such as 7 of 15
				// cage passes.
				PlayerPrefs.SetInt(achievements[i].ID, achievements[i].Progress);
			}
			else if (achievements[i].Done)
			{
				// A finished inOneGame achievement stores its Goal, so Awake marks it Done again
				// on the next launch.
				PlayerPrefs.SetInt(achievements[i].ID, achievements[i].Goal);

			}
		}



	}
}
