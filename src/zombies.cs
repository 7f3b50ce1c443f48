/*
 * Chases the playercar transform when closer than 10 units and attacks at 3 or less, taking 10 off
 * health at most once per two seconds, with health shown in healthtxt every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class zombies : MonoBehaviour
{
    public Transform playercar;
    public float speed;
    public Animation anim;
    bool attack = true;
    private bool target;
    public float health = 100;
    public Text healthtxt;
    public bool healthTrig;

    void Start()
    {
        anim = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        float dist = Vector3.Distance(playercar.position, transform.position);
        healthtxt.text = health.ToString();

        // target latches at 3 units and blocks chasing until distance exceeds 10.
        if (dist < 10 && !target)
        {
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, playercar.position, step);
            anim.Play("Run_1");
            transform.LookAt(playercar);

        }
        if (dist <= 3)
        {

            target = true;
            anim.Play("Attack_2");
            transform.LookAt(playercar);
            // healthTrig stays set until healthminus clears it, so staying in range gives 100, 90,
            // 80 every two seconds.
            if (!healthTrig)
            {
                health = health - 10;
                healthTrig = true;
                StartCoroutine("healthminus");
            }


        }
        if (dist >= 4 && target)
        {

            anim.Play("idle_1");
        }
        if (dist > 10)
        {
            target = false;

            anim.Play("idle_1");
        }

    }
    /// <summary>
    /// StartCoroutine finds this by its name string, so renaming it breaks the call.
    /// </summary>
    IEnumerator healthminus()
    {
        yield return new WaitForSeconds(2f);
        healthTrig = false;
    }
}
