/*
 * Moves the player from the current scene to Scene5 when they stand in this trigger, and hides the
 * Canvas whenever the Loading sprite is shown. Each frame, Update reads the scene number from the
 * Boxleft component on "boxleft". Only when that number is 8 does the Loading sprite follow the
 * Player's x, and only then can a Player trigger contact arm touching. While touching is armed,
 * pressing K or calling Box1 shows Loading, starts loading Scene5, sets SceneName to 5 and disarms
 * touching. Name-based Invoke calls later move the Player and hide Loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Box01 : MonoBehaviour
{
    public float SceneN;
    bool touching = false;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The Canvas is the inverse of the Loading sprite and is recomputed every frame, so no
        // other code needs to restore it.
        if (GameObject.Find("Loading").GetComponent<SpriteRenderer>().enabled == true)
        {
            GameObject.Find("Canvas").GetComponent<Canvas>().enabled = false;
        }
        else
        {
            GameObject.Find("Canvas").GetComponent<Canvas>().enabled = true;
        }
        // SceneN is only refreshed here, so OnTriggerEnter2D sees the value from the most recent
        // Update.
        SceneN = GameObject.Find("boxleft").GetComponent<Boxleft>().SceneName;
        if (SceneN != 8)
        {

        }
        else
        {
            Vector3 loadingVe = GameObject.Find("Loading").GetComponent<Transform>().position;
            loadingVe.x = GameObject.Find("Player").GetComponent<Transform>().position.x;
            GameObject.Find("Loading").GetComponent<Transform>().position = loadingVe;
            if (touching == true)
            {
                if (Input.GetKeyDown(KeyCode.K))
                {
                    GameObject.Find("Loading").GetComponent<SpriteRenderer>().enabled = true;
                    // f hides Loading after 1 s, and p moves the Player to (-7, -1, 1) after 0.001
                    // s; the Player keeps that position across the load because Player calls
                    // DontDestroyOnLoad.
                    Invoke("f", 1.0f);
                    SceneManager.LoadSceneAsync("Scene5");
                    Invoke("p", 0.001f);
                    // Writing 5 makes SceneN differ from 8 on the next frame, so this block and
                    // the trigger arming stop.
                    GameObject.Find("boxleft").GetComponent<Boxleft>().SceneName = 5;
                    touching = false;
                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag =="Player")
        {
            if (SceneN == 8)
            {
                touching = true;
            }
            else
            {
                // Entering while SceneN is not 8 disarms touching rather than leaving the old
                // value.
                touching = false;
            }

        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Any collider that leaves disarms touching, not only the Player.
        touching = false;
    }

    public void p()
    {
        GameObject.Find("Player").GetComponent<Transform>().position = new Vector3(-7, -1, 1);
    }
    public void f()
    {
        GameObject.Find("Loading").GetComponent<SpriteRenderer>().enabled = false;
    }
    /// <summary>
    /// Does the same as the K-key path in Update, for callers that are not the keyboard.
    /// </summary>
    public void Box1()
    {
        if (touching == true)
        {
            GameObject.Find("Loading").GetComponent<SpriteRenderer>().enabled = true;
            Invoke("f", 1.0f);
            SceneManager.LoadSceneAsync("Scene5");
            Invoke("p", 0.001f);
            GameObject.Find("boxleft").GetComponent<Boxleft>().SceneName = 5;
            touching = false;
        }
    }
}
