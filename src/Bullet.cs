/*
 * On its first collision the bullet spawns a hit particle, tints it with the struck object's first
 * material color if that object has a Renderer, subtracts damage from any Health on the struck
 * object's root, then destroys itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
    public GameObject hitPerticle;
    public float damage = 50;
    void OnCollisionEnter(Collision collision) {
        GameObject particle = Instantiate(hitPerticle, transform.position, transform.rotation);
        if (collision.gameObject.GetComponent<Renderer>() != null) {
            Renderer rend = collision.gameObject.GetComponent<Renderer>();
            particle.GetComponent<ParticleSystem>().startColor = rend.materials[0].color;
        }
        if (collision.transform.root.gameObject.GetComponent<Health>() != null) {
            collision.transform.root.gameObject.GetComponent<Health>().health -= damage;
        }
        Destroy(gameObject);
    }
}
