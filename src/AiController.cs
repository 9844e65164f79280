/*
 * Drives one navmesh character. On Awake it gathers every object tagged Target as candidate
 * destinations, gives four material slots random colors and picks one destination and one escape
 * point. Each frame it walks to the destination and eases the animator's MovementSpeed toward zero
 * on arrival; when that reaches zero it starts a random dance with matching audio, and while a
 * dance plays it grows the shared Scrollbar's size by speed. Once runningAway is set, which Health
 * does at zero health, it drops the dance and heads for the escape point. OnAnimatorMove lets the
 * animation's root motion set the agent's velocity.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
public class AiController : MonoBehaviour {
    public NavMeshAgent agent;
    public Transform[] destinations;
	public Vector3 [] escapeDestinations;
	Vector3 escapeDestination;
    public bool runningAway;
    public Transform destination;
    public Animator anim;
    public float distanceToStop;
    float elapsedTime = 0;
    public int amountOfDances;
    bool ranOnce = false;
    Renderer rend;
    public Color[] topColor;
    public Color[] legColor;
    public Color[] skinColor;
    public Color[] hairColor;
    GameObject scrollbar;
    public AudioClip[] audioClips;
    public float speed;
    AudioSource aud;
    void Awake() {
        aud = GetComponent<AudioSource>();
        scrollbar = GameObject.Find("Scrollbar");
        // Tagged objects fill destinations from index 0, so the inspector array needs at least as
        // many slots as there are Target objects.
        int i = 0;
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Target")) {
            destinations[i] = go.transform;
            i++;
        }
        rend = GetComponentInChildren<Renderer>();
        rend.materials[2].SetColor("_Color", topColor[Random.Range(0, topColor.Length)]);
        rend.materials[0].SetColor("_Color", hairColor[Random.Range(0, hairColor.Length)]);
        rend.materials[3].SetColor("_Color", legColor[Random.Range(0, legColor.Length)]);
        rend.materials[1].SetColor("_Color", skinColor[Random.Range(0, skinColor.Length)]);
		escapeDestination = escapeDestinations[Random.Range(0, escapeDestinations.Length)];
        destination = destinations[Random.Range(0, destinations.Length)];

    }
    void Update() {
        if (!runningAway) {
            agent.SetDestination(destination.position);
            if (agent.remainingDistance < agent.stoppingDistance) {
                // elapsedTime rises at twice real time inside the stopping distance and falls
                // elsewhere; after the clamp to 0..1, Lerp(1, 0, t) takes MovementSpeed from 1 to
                // 0 in half a second, e.g. t = 0.25 gives 0.75.
                elapsedTime += Time.deltaTime * 2;
                anim.SetFloat("MovementSpeed", Mathf.Lerp(1, 0, elapsedTime));
            } else {
                elapsedTime -= Time.deltaTime * 2;
                anim.SetFloat("MovementSpeed", Mathf.Lerp(1, 0, elapsedTime));
            }
            elapsedTime = Mathf.Clamp(elapsedTime, 0, 1);
            // ranOnce limits each stop to one dance start; any nonzero speed resets it, so the
            // next stop picks a new dance.
            if (anim.GetFloat("MovementSpeed") == 0 && !ranOnce) {
                // DanceID is 1-based because 0 means no dance; with amountOfDances 3 it is 1..3
                // and selects audioClips[0..2].
                int danceID = Random.Range(0, amountOfDances) + 1;
                anim.SetInteger("DanceID", danceID);
                aud.clip = audioClips[danceID - 1];
                aud.Play();
                ranOnce = true;
            } else if (anim.GetFloat("MovementSpeed") != 0) {
                aud.Stop();
                anim.SetInteger("DanceID", 0);
                ranOnce = false;
            }
        }
        if (runningAway) {
            aud.Stop();
            anim.SetInteger("DanceID", 0);
            anim.SetBool("RunAway", true);
			agent.SetDestination(escapeDestination);
        }
        // Running away resets DanceID to 0, so a fleeing character adds nothing to the bar.
        if (anim.GetInteger("DanceID") > 0) {
            scrollbar.GetComponent<Scrollbar>().size += speed;
        }
    }

    void OnAnimatorMove()
    {
         // Root-motion displacement divided by frame time gives velocity, e.g. 0.05 units over
         // 0.02 s is 2.5 units per second.
         agent.velocity = anim.deltaPosition / Time.deltaTime;
         agent.updateRotation = true;
    }
}
