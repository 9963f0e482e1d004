/*
 * Applies currentIntensity to the profile's vignette every frame and toggles the camera Animator's
 * DisableFog flag on request.
 */
using UnityEngine;
using UnityEngine.PostProcessing;
public class ManejoPostPro : MonoBehaviour
{
    
    public float minIntensity;
    public float currentIntensity;
   
    
    public float maxIntensity = 0.5f;
    public PostProcessingProfile postProfile;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The settings value is edited as a copy and written back, so the assignment is what
        // applies it.
        var vignetteSettings = postProfile.vignette.settings;
        vignetteSettings.intensity = currentIntensity;
        postProfile.vignette.settings = vignetteSettings;
    }

    public void DisableFog()
    {
        GetComponent<Animator>().SetBool("DisableFog", true);
    }

    public void EnableFog()
    {
        GetComponent<Animator>().SetBool("DisableFog", false);
    }
}
