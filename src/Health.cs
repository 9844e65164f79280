/*
 * At zero or lower health, for example after Bullet damage, it makes the linked AiController flee,
 * disables any CapsuleCollider and destroys the object after 20 seconds.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    public AiController aiController;
    public float health = 100;
    // Update is called once per frame
    void Update()
    {
        if(health <= 0)
        {
            aiController.runningAway = true;
            if (GetComponent<CapsuleCollider>() != null)
            {
                GetComponent<CapsuleCollider>().enabled = false;
            }

            Destroy(gameObject, 20);
        }
    }
}
