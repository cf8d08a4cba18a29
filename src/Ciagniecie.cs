/*
 * Pulls a grabbed object toward the player. Gracz sets IsGrabbed on a left mouse press, and
 * releasing the button clears it; while it is set, the object only gets a new velocity when it is
 * more than 2.5 units away.
 */
using UnityEngine;

public class Ciagniecie : MonoBehaviour {
    public bool IsGrabbed;
    public float speed;
    private GameObject gracz;
    public Rigidbody2D RigidBody;
    void Start() {
        RigidBody = RigidBody.GetComponent<Rigidbody2D>();
        gracz = GameObject.Find("Gracz");
    }

    void Update() {
        if(IsGrabbed) {
            if(Vector3.Distance(gracz.transform.position, transform.position) > 2.5f) {
                Vector3 p = transform.position - gracz.transform.position;
                // a and d reduce to the unit vector along p. For example, p=(3,0) gives atan2=90°,
                // so a=180° and d=(1,0), and -d*speed points back at the player.
                float a = (Mathf.Atan2(p.x, p.y) * Mathf.Rad2Deg + 90) * Mathf.Deg2Rad;
                Vector2 d = new Vector2(Mathf.Cos(a) * -1, Mathf.Sin(a));

                RigidBody.velocity = -d * speed;
            }
        }
        if(Input.GetMouseButtonUp(0)) {
            IsGrabbed = false;
        }
    }
}
