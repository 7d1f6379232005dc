/*
 * Platform that stays kinematic until the player touches it, then becomes dynamic after 0.7
 * seconds so physics takes over and it can fall. Each player contact starts another delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trigger : MonoBehaviour
{
    public BoxCollider2D collider;
    public Rigidbody2D rig;
    public float movespeed = -1f;

    // Start is called before the first frame update
    void Start()
    {
        collider = GetComponent<BoxCollider2D>();
        rig = GetComponent<Rigidbody2D>();
        rig.isKinematic = true;
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            StartCoroutine(Fall(0.7f));
        }
    }

    IEnumerator Fall(float time)
    {
        yield return new WaitForSeconds(time);
        rig.isKinematic = false;
    }



}
