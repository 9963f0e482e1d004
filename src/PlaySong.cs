using UnityEngine;

public class PlaySong : MonoBehaviour
{
    public AudioClip clipToPlay;
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Only colliders tagged Player start the zone's clip; it plays again on every entry.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            Debug.Log("Accionando musica");
            StartCoroutine(SoundManager.instance.PlayClipSong(clipToPlay));
        }
    }
}
