/*
 * Keeps one persistent game controller across scene loads. It handles the menu and restart keys,
 * the sequence played when an obstacle or boss turn is resolved, life loss and respawning, and a
 * loading screen after each load. ActionSong stores the obstacle in play in currentObstaculo;
 * StartAnimation records that obstacle's checkPoint in CheckPointToGo, so after a reload
 * ShowLoadingUI puts the player there. CheckForPlayersLife is called by ActionSong on exit and by
 * SoundManager after a boss cue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
   
    private GameObject player;

    /// <summary>
    /// Set by the first instance to wake; a later copy, such as one from a reloaded scene, destroys
    /// its own object.
    /// </summary>
    public static GameManager instance = null;

    public GameObject currentObstaculo;

    public Transform CheckPointToGo;

    public GameObject UILoading;

    /// <summary>
    /// Counts ShowLoadingUI runs that found no CheckPointToGo; the first such run leaves the player
    /// at its scene position.
    /// </summary>
    private int firstApparition;
    
    private void Awake(){
        if(instance == null){
            instance = this;
        }else if(instance != this){
            Destroy(gameObject);
        }
       DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
       
        player = GameObject.Find("Player");
       
        // A duplicate from a reloaded scene is destroyed at the end of this frame, so the kept
        // instance shows the loading screen and places the player.
        instance.StartCoroutine(instance.ShowLoadingUI());
       
    }
    
    void Update()
    {
        // Start or Escape returns to the main menu; Back or K reloads the current scene, which
        // keeps this object and its CheckPointToGo.
        if (Input.GetButtonDown("Start") || Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("MainMenu");
        }
        else if (Input.GetButtonDown("Back") || Input.GetKeyDown(KeyCode.K))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
    
    /// <summary>
    /// Freezes the player for one second, plays its action animation along with the boss or
    /// obstacle effect, waits 1.5 seconds, then gives control back. The obstacle is deactivated
    /// right after DoAnimation, and fog returns afterwards except for Fire obstacles; in BossLevel
    /// fog returns on every turn.
    /// </summary>
    public IEnumerator StartAnimation()
    {

        if (SceneManager.GetActiveScene().name == "BossLevel" )
        {
            Debug.Log("boss level start animation");
            GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().canMove = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().canMakeDecisions = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("Moving", false);
           
            yield return
                new WaitForSeconds(1);
            
            GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().SetAnimationByCurrentAction();
            StartCoroutine(GameObject.FindGameObjectWithTag("BossDragon").GetComponent<DragonAI>().SetAnimationByCurrentAction());
            
            yield return new WaitForSeconds(1.5f);
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ManejoPostPro>().EnableFog();
            GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().canMove = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().canMakeDecisions = true;
        }
        else
        {
            
            // Recorded first, so any reload from here on restarts the player at this obstacle's
            // checkpoint.
            CheckPointToGo = currentObstaculo.GetComponent<ActionSong>().checkPoint;
            
            GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().canMove = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().canMakeDecisions = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("Moving", false);
            
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ManejoPostPro>().DisableFog();
            
           
            yield return
                new WaitForSeconds(1);
            GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().SetAnimationByCurrentAction();

            StartCoroutine(SoundManager.instance.PlayClipSong(currentObstaculo.GetComponent<ActionSong>().aud));
            
            currentObstaculo.GetComponent<ActionSong>().DoAnimation();
            currentObstaculo.SetActive(false);
            
            yield return new WaitForSeconds(1.5f);
            
            if(currentObstaculo.GetComponent<ActionSong>().obstaculoPrefab != GameEnums.Obstaculos.Fire)
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ManejoPostPro>().EnableFog();
            }
            
            GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().canMove = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().canMakeDecisions = true;
                
        }
        

        
    }

    /// <summary>
    /// Takes one life, then reloads the scene when fewer than one remain, or else moves the player
    /// back: to SpawnPosition in BossLevel, otherwise to the current obstacle's respawnPoint. With
    /// 2 lives a call leaves 1 and respawns; with 1 it leaves 0 and reloads.
    /// </summary>
    public void CheckForPlayersLife()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().lifePlayer--;

        if (SceneManager.GetActiveScene().name == "BossLevel")
        {
            
            if (GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().lifePlayer < 1)
            {
                Debug.Log("muerto");
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }

            else
            {
                Debug.Log("herido");
                var newCheckPointAtBossLevel = GameObject.FindGameObjectWithTag("SpawnPosition").transform.position;
                GameObject.FindGameObjectWithTag("Player").transform.position = newCheckPointAtBossLevel;
               
                
                
            }
            // Clears the boss's busy flag on every call in BossLevel, so it picks a new movement
            // next frame.
            GameObject.FindGameObjectWithTag("BossDragon").GetComponent<DragonAI>().isDoingAction = false;
        }
        else
        {
            if (GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().lifePlayer < 1)
            {
                Debug.Log("muerto");
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
            else
            {
                Debug.Log("herido");
                var respawnPoint = currentObstaculo.GetComponent<ActionSong>().respawnPoint.position;
                GameObject.FindGameObjectWithTag("Player").transform.position = respawnPoint;
               
            }

        }


    }
    
    /// <summary>
    /// Shows the loading panel for three seconds, then places the player at CheckPointToGo if one
    /// is set, otherwise at SpawnPosition on every run but the first.
    /// </summary>
    public IEnumerator ShowLoadingUI()
    {
        UILoading.SetActive(true);
        yield return new WaitForSeconds(3);
        UILoading.SetActive(false);
        
        if (CheckPointToGo)
        {
            
            GameObject.FindGameObjectWithTag("Player").transform.position = CheckPointToGo.position;
        }
        else
        {
        
            if (firstApparition != 0)
            {
                var spawnPosition = GameObject.FindGameObjectWithTag("SpawnPosition").transform.position;
                GameObject.FindGameObjectWithTag("Player").transform.position = spawnPosition;
            }
            
            firstApparition++;
        }
    }

    public void LoadLevelBoss()
    {
        SceneManager.LoadScene(2);
    }
}
