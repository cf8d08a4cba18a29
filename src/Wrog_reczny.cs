/*
 * Melee enemy. Each frame it collects colliders on the gracz layer within 3 units. If the first
 * one's Gracz is not hidden, it walks toward it and, when closer than 1.5 units with the cooldown
 * at zero, takes 50 health and starts a one-second cooldown. Otherwise, when czyPatroluje is set,
 * it walks back and forth between PatrolStartX and PatrolEndX. The sprite is flipped by the sign
 * of the horizontal velocity.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wrog_reczny : MonoBehaviour {
    public Rigidbody2D RigidBody;
    public GameObject sprite;
    public float speed;

    public LayerMask gracz;
    [HideInInspector]
    public List<GameObject> celeWPolu = new List<GameObject>();
    /// <summary>
    /// Seconds until the next hit is allowed; 0 means ready.
    /// </summary>
    private float timerAtaku;

    public bool czyPatroluje;
    public float PatrolStartX, PatrolEndX;
    /// <summary>
    /// true heads for PatrolStartX and false for PatrolEndX. It starts false, so the first leg goes
    /// to PatrolEndX.
    /// </summary>
    private bool doKtorego;


    void Start() {
        RigidBody = RigidBody.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update() {
        FindVisibleTargets();

        // Only celeWPolu[0] is considered, and it must carry a Gracz.
        if(celeWPolu.Count != 0 && celeWPolu[0].GetComponent<Gracz>().czySchowany == false) {
            if(celeWPolu.Count != 0 && celeWPolu[0].transform.position.x > transform.position.x) {
                RigidBody.velocity = new Vector2(speed, RigidBody.velocity.y);
            } else if(celeWPolu.Count != 0) {
                RigidBody.velocity = new Vector2(-speed, RigidBody.velocity.y);
            } 

            // With the cooldown, a player at 100 health drops to 50 and then to 0 at least one
            // second later, and Gracz then reloads the scene.
            if(celeWPolu.Count != 0 && Vector3.Distance(celeWPolu[0].transform.position, transform.position) < 1.5f && timerAtaku == 0) {
                celeWPolu[0].GetComponent<Gracz>().Health -= 50;
                timerAtaku = 1;
            }
        } else {
            // This branch also runs when the player is in range but hidden, so a hidden player is
            // ignored.
            if(czyPatroluje) {
                if(doKtorego == true) {
                    if(transform.position.x > PatrolStartX) {
                        RigidBody.velocity = new Vector2(-speed, RigidBody.velocity.y);
                    } 
                    if(transform.position.x < PatrolStartX) {
                        RigidBody.velocity = new Vector2(speed, RigidBody.velocity.y);
                    }
                    // The target switches once the enemy is within 0.1 units of it; until then the
                    // velocity keeps pointing toward it.
                    if(Mathf.Abs(PatrolStartX - transform.position.x) < 0.1f) {
                        doKtorego = false;
                    }
                } else {
                    if(transform.position.x > PatrolEndX) {
                        RigidBody.velocity = new Vector2(-speed, RigidBody.velocity.y);
                    }
                    if(transform.position.x < PatrolEndX) {
                        RigidBody.velocity = new Vector2(speed, RigidBody.velocity.y);
                    }
                    if(Mathf.Abs(PatrolEndX - transform.position.x) < 0.1f) {
                        doKtorego = true;
                    }
                }
            }
        }

        // At zero velocity the sprite keeps its last facing.
        if(RigidBody.velocity.x > 0) {
            sprite.transform.localScale = new Vector3(Mathf.Abs(sprite.transform.localScale.x), sprite.transform.localScale.y, sprite.transform.localScale.z);
        } else if(RigidBody.velocity.x < 0) {
            sprite.transform.localScale = new Vector3(-Mathf.Abs(sprite.transform.localScale.x), sprite.transform.localScale.y, sprite.transform.localScale.z);
        }

        // Counts down and stays between 0 and 100.
        timerAtaku -= Time.deltaTime;
        timerAtaku = Mathf.Clamp(timerAtaku, 0, 100);
    }

    /// <summary>
    /// Filters by the gracz layer mask only, with no component check.
    /// </summary>
    private void FindVisibleTargets() {
        celeWPolu.Clear();

        Collider2D[] kolidery = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), 3f, gracz);

        for(int i1 = 0; i1 < kolidery.Length; i1++) {
            celeWPolu.Add(kolidery[i1].gameObject);
        }
    }
}
