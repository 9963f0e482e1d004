/*
 * Scrolls a credits text loaded from Resources upward and returns to the main menu on Escape or
 * the crouch button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour
{
    public string sourceFile = "Credits";
    public int speed = 100;

    public Text text;

    string messageContent;

    Vector2 initialPosition;

    AudioSource audioEffect;

    // Use this for initialization
    void Start()
    {
        initialPosition = text.rectTransform.anchoredPosition;

        // sourceFile must name a TextAsset in a Resources folder, or tAsset is null when its text
        // is read.
        TextAsset tAsset = Resources.Load(sourceFile) as TextAsset;
		messageContent = tAsset.text;

		text.text = messageContent;
        audioEffect = gameObject.GetComponent<AudioSource>();

    }



    // Update is called once per frame
    void Update()
    {
        text.transform.Translate(Vector3.up * Time.deltaTime * speed);

        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButton("Agacharse"))
        {
            skipCredits();
        }
    }

    /// <summary>
    /// Puts the text back at its start position before hiding, so a later reactivation scrolls from
    /// the top again.
    /// </summary>
    public void closeCredits() {

        audioEffect.Play();
        text.rectTransform.anchoredPosition = initialPosition;
        gameObject.SetActive(false);
    }

    public void skipCredits() {
        SceneManager.LoadScene("MainMenu");
    }
}
