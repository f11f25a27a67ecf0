/*
 * Applies the same hazard rules to Bomba's collisions and triggers. An Obstacle or Wing kills
 * Bomba, and a Leave calls OverHeat, unless TempProtected is set. If isProtected is set, the
 * shield takes the hit: Bomba's second child and the hazard are destroyed, and the power-up
 * machine returns to its default behaviour. When the shield stops an obstacle, achievement 7 gains
 * the meters covered since SheildObject.ShieldMeter, unless it is already done.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestroyBomba : MonoBehaviour {
    void Start() {

    }
    void Update() {

    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Obstacle" || other.gameObject.tag == "Wing") {
            if (Game.bom.isProtected) {
                if (!AchivementsManager.achievements[7].Done) {
                    AchivementsManager.instance.IncrementProgress(Game.METER - SheildObject.ShieldMeter, 7);
                }
                // Assumes Bomba has a child at index 1 while protected.
                Destroy(Game.bomba.transform.GetChild(1).gameObject);
                Destroy(other.gameObject);
                Game.bom.isProtected = false;
                // Resets to the default state first, so the behaviour applied on the next line is
                // the default's.
                Game.bom.PowerUpStateMachine1.defaultState();
                Game.bom.CurrentPowerUp.PowerBehavior(Game.bom);
                Game.bom.hasPowerUp = false;
            } else if (!Game.bom.TempProtected) {
                Game.BombaDied = true;
            }
        }
        else if (other.gameObject.tag == "Leave") {
            if (Game.bom.isProtected) {
                Destroy(Game.bomba.transform.GetChild(1).gameObject);
                Destroy(other.gameObject);
                Game.bom.isProtected = false;
                Game.bom.PowerUpStateMachine1.defaultState();
                Game.bom.CurrentPowerUp.PowerBehavior(Game.bom);
                Game.bom.hasPowerUp = false;
            } else if (!Game.bom.TempProtected) {
                Game.bom.OverHeat();
            }
        }
    }

    /// <summary>
    /// Leaving a StarHero trigger adds one to the progress of achievement 15.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "StarHero") {
            AchivementsManager.instance.IncrementProgress(1, 15);
        }
    }
    /// <summary>
    /// Same rules as OnCollisionEnter2D, for hazards whose colliders are triggers.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "Obstacle" || other.gameObject.tag == "Wing") {
            if (Game.bom.isProtected) {
                if (!AchivementsManager.achievements[7].Done) {
                    AchivementsManager.instance.IncrementProgress(Game.METER - SheildObject.ShieldMeter, 7);
                }
                Destroy(Game.bomba.transform.GetChild(1).gameObject);
                Destroy(other.gameObject);
                Game.bom.isProtected = false;
                Game.bom.PowerUpStateMachine1.defaultState();
                Game.bom.CurrentPowerUp.PowerBehavior(Game.bom);
                Game.bom.hasPowerUp = false;
            } else if (!Game.bom.TempProtected) {
                Game.BombaDied = true;
            }
        }
        else if (other.gameObject.tag == "Leave") {
            if (Game.bom.isProtected) {
                Destroy(Game.bomba.transform.GetChild(1).gameObject);
                Destroy(other.gameObject);
                Game.bom.isProtected = false;
                Game.bom.PowerUpStateMachine1.defaultState();
                Game.bom.CurrentPowerUp.PowerBehavior(Game.bom);
                Game.bom.hasPowerUp = false;
            } else if (!Game.bom.TempProtected) {
                Game.bom.OverHeat();
            }
        }
    }


}
