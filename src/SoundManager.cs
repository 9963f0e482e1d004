/*
 * Provides one persistent audio controller with three sources: background music, one-shot clips
 * and action motive cues. Callers run its coroutines on their own objects through
 * SoundManager.instance. After a clip it restores the fog, and after a motive cue in BossLevel it
 * charges the player a life unless the boss is waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so it stays null until the first SoundManager's Start
    /// has run.
    /// </summary>
    public static SoundManager instance = null;
    public AudioSource musicBackground;
    public AudioSource musicSongs;
    public AudioSource motivoSong;
    
    public AudioClip motiveAttack;
    public AudioClip motiveDefense;
    public AudioClip motiveJump;
    public AudioClip motiveCrouch;

    public AudioClip clipBoss;

    private void Start()
    {
        if(instance == null){
            instance = this;
        }else if(instance != this){
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);

        // Boss music is chosen when a SoundManager starts in BossLevel; a duplicate switches the kept one.
        if (SceneManager.GetActiveScene().name == "BossLevel") 
        {
            instance.musicBackground.clip = clipBoss;
            instance.musicBackground.Play();
        }
    }

    private void Update()
    {

    }

    /// <summary>
    /// A clip requested while another is still playing is dropped, yet the fog is still re-enabled
    /// three seconds later either way.
    /// </summary>
    public IEnumerator PlayClipSong(AudioClip clip)
    {
        
        Debug.Log("Accionando musica PlayClipSong");

        
        if (musicSongs.isPlaying)
        {
            yield return null;
        }
        else
        {
            musicSongs.PlayOneShot(clip);
        }
        
        
        yield return new WaitForSeconds(3);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ManejoPostPro>().EnableFog();
    }
    
    /// <summary>
    /// A request made while a cue is still playing is dropped and skips the life check; any action
    /// not listed below leaves the current clip in place without starting it.
    /// </summary>
    public IEnumerator PlayMotiveSong(GameEnums.Actions newMotive) {
      
        Debug.Log("@ddd");
        
        if (motivoSong.isPlaying)
        {
            yield return null;
        }
        else
        {
            Debug.Log("@motive song");
            switch (newMotive)
            {
                case GameEnums.Actions.Attack:
                    motivoSong.clip = motiveAttack;
                    motivoSong.Play();
                    break;

                case GameEnums.Actions.Defense:
                    motivoSong.clip = motiveDefense;
                    motivoSong.Play();
                    break;

                case GameEnums.Actions.Jump:
                    motivoSong.clip = motiveJump;
                    motivoSong.Play();
                    break;

                case GameEnums.Actions.Crouch:
                    motivoSong.clip = motiveCrouch;
                    motivoSong.Play();
                    break;

                case GameEnums.Actions.Stop:
                    motivoSong.clip = null;
                    motivoSong.Stop();
                    break;
            }

            // Waits the clip length plus 4 s, so a 2 s cue gives a 6 s window and Stop, with no clip, 4 s.
            yield return new WaitForSeconds((motivoSong.clip ? motivoSong.clip.length : 0) + 4);

            // In BossLevel a life is charged once the wait ends whenever the boss's current
            // movement is anything but Espera.
            if (SceneManager.GetActiveScene().name == "BossLevel")
            {
                if (GameObject.FindGameObjectWithTag("BossDragon").GetComponent<DragonAI>().currentMovement != GameEnums.DragonMovements.Espera)
                {
                    Debug.Log("Comprobando vida jugador en boss level");
                    GameManager.instance.CheckForPlayersLife();
                }
                
            }


        }

        yield return null;
    }
}
