/*
 * Reacts when a collider tagged FillTrigger enters this trigger, staging a different event per
 * level, and then hands the player on to the LevelCompleteTrig object. Level 4 plays a grain-drop
 * scene from a fixed camera. Levels 6, 9 and 11 fade the screen, spawn cows, logs, or fertilizer
 * with arrows, and point the minimap at the completion trigger. Each of these freezes the tractor
 * first, restores control at the end, and then destroys this object. Level 13 instead shows the
 * grain-drop button on each contact tagged HarvesterFiller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OutsideFieldTrigger : MonoBehaviour
{
    public Animator Anim;
    public Animator AnimWheat;
    public GameObject Tractor;
    public GameObject LevelCompleteTrig;
    public GameObject Cows;
    public GameObject Fertilizer;
    public GameObject GrainDropBtn;
    public GameObject TractorCam;
    public GameObject Cam;
    public GameObject Logs;
    public GameObject Arrow1;
    public GameObject Arrow2;
    public ParticleSystem GrainDrop;
    public GameObject TractorWheat;
    public GameObject ScreenFade;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {

        if (other.tag == "FillTrigger" && PlayerPrefs.GetInt("LevelNumber") == 4)
        {   
            // The collider is switched off first so the timed sequence cannot be started twice.
            // The level 13 branch does not do this, so its button is shown again on every contact.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = false;
            Tractor.GetComponent<Rigidbody>().isKinematic = true;
            TractorCam.SetActive(false);
            Cam.SetActive(true);
            Anim.SetTrigger("Activate");
            StartCoroutine(Delay1());
        }

        else if (other.tag == "FillTrigger" && PlayerPrefs.GetInt("LevelNumber") == 6)
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = false;
            Tractor.GetComponent<Rigidbody>().isKinematic = true;
            ScreenFade.SetActive(true);
            StartCoroutine(Delay5());            
        }
        else if (other.tag == "FillTrigger" && PlayerPrefs.GetInt("LevelNumber") == 11)
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = false;
            Tractor.GetComponent<Rigidbody>().isKinematic = true;
            ScreenFade.SetActive(true);
            StartCoroutine(Delay6());
        }
        else if (other.tag == "FillTrigger" && PlayerPrefs.GetInt("LevelNumber") == 9)
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = false;
            Tractor.GetComponent<Rigidbody>().isKinematic = true;
            ScreenFade.SetActive(true);
            StartCoroutine(Delay7());
        }

        else if (other.tag == "HarvesterFiller" && PlayerPrefs.GetInt("LevelNumber") == 13)
        {
            GrainDropBtn.SetActive(true);
        }
    }

    IEnumerator Delay1()
    {
        // Six seconds for the Activate animation, then grain falls and the tractor's wheat load
        // appears. Delay2 stops it 10 seconds later, 16 seconds after contact.
        yield return new WaitForSeconds(6);
        GrainDrop.Play();
        TractorWheat.SetActive(true);
        AnimWheat.SetTrigger("WheatStart");
        StartCoroutine(Delay2());
    }
    IEnumerator Delay2()
    {
        yield return new WaitForSeconds(10);
        GrainDrop.Stop();
        TractorCam.SetActive(true);
        Cam.SetActive(false);
        Tractor.GetComponent<Rigidbody>().isKinematic = false;
        Tractor.GetComponent<RCC_CarControllerV3>().enabled = true;
        LevelCompleteTrig.SetActive(true);
        // Runs only after control is restored and the completion trigger is on, and removes this
        // trigger for the rest of the level.
        Destroy(gameObject);
    }
    IEnumerator Delay3()
    {
        
        yield return new WaitForSeconds(2);
        Tractor.GetComponent<Rigidbody>().isKinematic = false;
        Tractor.GetComponent<RCC_CarControllerV3>().enabled = true;
        LevelCompleteTrig.SetActive(true);
        // Points the minimap marker at the completion trigger; the level 4 path never does this.
        bl_MiniMapItem.MyTarget = LevelCompleteTrig.transform;
        Destroy(gameObject);
    }
    IEnumerator Delay5()
    {
        // Waits 1.5 seconds under the fade, then the props appear and the fade is removed. Delay3
        // returns control 2 seconds later, 3.5 seconds after contact.
        yield return new WaitForSeconds(1.5f);
        Cows.SetActive(true);
        LevelCompleteTrig.SetActive(true);
        ScreenFade.SetActive(false);
        StartCoroutine(Delay3());
    }
    IEnumerator Delay6()
    {
        yield return new WaitForSeconds(1.5f);
        Fertilizer.SetActive(true);
        Arrow1.SetActive(true);
        Arrow2.SetActive(false);
        LevelCompleteTrig.SetActive(true);
        ScreenFade.SetActive(false);
        StartCoroutine(Delay3());
    }
    IEnumerator Delay7()
    {
        yield return new WaitForSeconds(1.5f);
        Logs.SetActive(true);
        LevelCompleteTrig.SetActive(true);
        ScreenFade.SetActive(false);
        StartCoroutine(Delay3());
    }
}
