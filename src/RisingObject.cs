/*
 * Moves the object along its local up axis at Speed units per second.
 */
using UnityEngine;

public class RisingObject : MonoBehaviour
{
    public float Speed;

    void Update()
    {
        transform.Translate(Vector3.up * Speed * Time.deltaTime);
    }
}
