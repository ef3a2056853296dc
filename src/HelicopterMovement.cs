/*
 * Flies a helicopter forward from a random spawn point with its rotors spinning, and explodes it
 * on any collision. Hit lets it tumble freely and removes it after 10 seconds.
 */
using UnityEngine;

public class HelicopterMovement : MonoBehaviour
{
    public GameObject explosion;
    public Transform rotorMain;
    public Transform rotorBack;

    Rigidbody rb;

    public Transform[] randPos;

    private bool isHit;
    private int maxSpeed = 5;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        isHit = false;

        // randPos must not be empty. Random.Range with ints excludes the upper bound, so every
        // entry can be picked.
        int randSelect = Random.Range(0, randPos.Length);
        transform.position = randPos[randSelect].position;
        transform.rotation = randPos[randSelect].rotation;
    }

    void FixedUpdate()
    {
        rotorMain.Rotate(0, 0, 10);
        rotorBack.Rotate(10, 0, 0);
        
        if (!isHit)
        {
            // A force of 20 is added each physics step only while speed is under 5, which holds
            // cruise speed near 5. After Hit the push stops.
            if (rb.velocity.magnitude < maxSpeed)
            {
                rb.AddForce(transform.forward * 20);
            }
        }
    }

    public void Hit()
    {
        if (!isHit)
        {
            isHit = true;
            GetComponentInChildren<CapsuleCollider>().enabled = false;
            // Clearing the constraints lets the body fall and spin freely.
            rb.constraints = RigidbodyConstraints.None;
            Destroy(gameObject, 10);
        }
    }

    void OnCollisionEnter(Collision col)
    {
        Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
