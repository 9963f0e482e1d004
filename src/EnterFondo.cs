/*
 * Holds the camera still while the player is inside this trigger by setting
 * CameraPlayer.CamaraFija, which skips its follow step, and can also fade the fog out on entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnterFondo : MonoBehaviour
{
    public bool disableFogWhenEnter;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Change background 1");
            if (other.tag == "Player") {
            GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
            cam.GetComponent<CameraPlayer>().CamaraFija = true;
            
            if(disableFogWhenEnter)
            {
                
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ManejoPostPro>().DisableFog();
            }
        }
   
    }
    /// <summary>
    /// Leaving only releases the camera; fog turned off on entry is not turned back on here.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        Debug.Log("Change background 2");
        if (other.tag == "Player") {
             GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
            cam.GetComponent<CameraPlayer>().CamaraFija = false;
        }
        
    }
}
