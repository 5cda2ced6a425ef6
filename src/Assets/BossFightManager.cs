/*
 * Clears the scene for a boss fight: deactivates the active objects tagged Enemy, EnemyWeapon or
 * Pinecone, then starts a BossController found on or above a Boss-tagged object.
 */
using UnityEngine;

public class BossFightManager : MonoBehaviour
{
    private string[] entityTags = { "Enemy", "EnemyWeapon", "Pinecone" };

    public void disableEntitys()
    {
        foreach (string entityTag in entityTags)
        {
            foreach (GameObject entity in GameObject.FindGameObjectsWithTag(entityTag))
            {
                entity.SetActive(false);
            }
        }

        foreach (GameObject boss in GameObject.FindGameObjectsWithTag("Boss"))
        {
            BossController bossController = boss.GetComponentInParent<BossController>();
            if (bossController != null)
            {
                bossController.startBoss();
                // Returning here means only the first controller found is started.
                return;
            }
        }
    }
}
