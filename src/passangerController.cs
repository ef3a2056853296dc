using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class passangerController : MonoBehaviour
{

    public GameObject p;
    Animator Ani;
    float step;
    /// <summary>
    /// This is static and shared, so setting it starts every passenger walking. The first one to
    /// reach the bus stops them all.
    /// </summary>
    public static bool MoveToward = false;
    bool Walking;
    GameObject Bus;
    float speed = 2f;
    // Start is called before the first frame update
    IEnumerator Start()
    {
        // Ani and Bus stay null until this wait ends, so MoveToward must not be set earlier than
        // that.
        yield return new WaitForSeconds(0.3f);
        Ani = GetComponent<Animator>();
        Bus = GameObject.FindGameObjectWithTag("Bus");
    }

    // Update is called once per frame
    void Update()
    {
        if (MoveToward == true)
        {
            // Walking is never cleared, so Walk is set only once per passenger.
            if (Walking == false)
            {
                Ani.SetBool("Walk", true);
                Walking = true;
            }
            // At speed 2 and a 0.02 s frame, the passenger moves 0.04 units. MoveTowards never
            // overshoots the bus.
            step = speed * Time.deltaTime; // calculate distance to move
            transform.position = Vector3.MoveTowards(transform.position, Bus.transform.position, step);
        }                          
    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Bus" || col.gameObject.tag== "Player")
        {
            MoveToward = false;
            Ani.SetBool("Walk", false);
            GamePlayController.ShowNextStop = true;
            p.SetActive(false);
            this.gameObject.SetActive(false);
        }       
    }

    IEnumerator ResetPas()
    {
        yield return new WaitForSeconds(2f);
        MoveToward = false;
        Ani.SetBool("Walk", false);
        GamePlayController.ShowNextStop = true;
        
    }
}
