// Stand-in for the first-person kit's FPSPlayer: the player's hit points, death and revive.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100.0f;
    public float maximumHitPoints = 100.0f;

    public void ApplyDamage(float damage)
    {
        if (hitPoints <= 0.0f)
        {
            return;
        }
        hitPoints -= damage;
        if (hitPoints <= 0.0f)
        {
            GameObject.FindWithTag("GC").SendMessage("ShowGameLoseDialogue");
        }
    }

    void reviveFullHealth()
    {
        hitPoints = maximumHitPoints;
    }
}
