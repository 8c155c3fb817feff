// Stand-in for the first-person kit's CharacterDamage: an enemy's hit points and death, reported to
// the scene's LevelHandler and, where there is one, to the mission controller tagged "MC".
using UnityEngine;

public class CharacterDamage : MonoBehaviour
{
    public float hitPoints = 100.0f;

    public void ApplyDamage(float damage, bool headShot)
    {
        if (hitPoints <= 0.0f)
        {
            return;
        }
        hitPoints -= damage;
        if (hitPoints <= 0.0f)
        {
            if (headShot)
            {
                GameController.headshotnumber++;
            }
            GameObject.Find("LevelHandler").GetComponent<LevelHandler>().levelclear();
            GameObject missionController = GameObject.FindWithTag("MC");
            if (missionController != null)
            {
                missionController.SendMessage("RemainingZombiesCounting");
            }
            Destroy(gameObject);
        }
    }
}
