/*
 * Grenade that explodes on its first collision. It spawns a copy of wybuch at its position,
 * destroys every object tagged Wysadzalne that has a collider within 2 units, and then destroys
 * itself.
 */
using UnityEngine;

public class Granat : MonoBehaviour
{
    public Rigidbody2D RigidBody;
    public GameObject wybuch;

    void Start() {
        RigidBody = RigidBody.GetComponent<Rigidbody2D>();
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        Collider2D[] kolidery = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), 2f);
        GameObject g = Instantiate(wybuch);
        g.transform.position = transform.position;
        g.SetActive(true);
        for(int i1 = 0; i1 < kolidery.Length; i1++) {
            if(kolidery[i1].gameObject.tag == "Wysadzalne") {
                Destroy(kolidery[i1].gameObject);
            }
        }
        Destroy(gameObject);
    }
}
