/*
 * Marks an obstacle zone. When the Player enters, it starts the obstacle's entry effect, stores
 * itself as GameManager's current obstacle, and arms the player's MovePlayer with the action that
 * clears it, along with SoundManager's matching motive cue. On exit it disarms the player, and if
 * the player is nearer checkPoint than respawnPoint, it costs a life through GameManager.
 * GameManager later reads checkPoint, respawnPoint, aud and obstaculoPrefab from the stored
 * instance and calls DoAnimation to play the cleared effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActionSong : MonoBehaviour
{
    /// <summary>
    /// Action the player must perform here; it is shown on the button panel and becomes the
    /// player's currentActionToPlay.
    /// </summary>
    public GameEnums.Actions actionToDo;
    public GameEnums.Obstaculos obstaculoPrefab;
    /// <summary>
    /// GameManager copies checkPoint into CheckPointToGo when this obstacle is resolved, and puts a
    /// hurt player back at respawnPoint; the exit test also compares both distances.
    /// </summary>
    public Transform checkPoint;
    public Transform respawnPoint;
    public SpriteRenderer sprite;
    /// <summary>
    /// While true, entering does nothing, but leaving still runs the whole exit logic.
    /// </summary>
    public bool complete;
    public AudioClip aud;

    private void Start()
    {
  
    }

    private void Update()
    {
  
    }
    
    public void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Player" && !complete) {
            
            if (obstaculoPrefab == GameEnums.Obstaculos.Fire)
            {
                // Fire plays this obstacle's clip and starts the sibling particle system;
                // DoAnimation stops it again.
                StartCoroutine(SoundManager.instance.PlayClipSong(aud));
                transform.parent.GetComponentInChildren<ParticleSystem>().Play();
            }

            if(obstaculoPrefab == GameEnums.Obstaculos.RocaTirada)
            {
                transform.parent.GetComponentInChildren<Animator>().Play("TirarRocaAnimation");
            }
            
            if(obstaculoPrefab == GameEnums.Obstaculos.Agua)
            {
                GetComponent<AudioSource>().Play();
            }
            
            // GameManager.StartAnimation and CheckForPlayersLife act on whichever object is stored
            // here, so the most recently entered obstacle wins.
            GameManager.instance.currentObstaculo = gameObject;

            other.GetComponent<MovePlayer>().showBotonera( actionToDo );
            other.GetComponent<MovePlayer>().currentActionToPlay = actionToDo;
            other.GetComponent<MovePlayer>().canMakeDecisions = true;
            
            StartCoroutine(SoundManager.instance.PlayMotiveSong(actionToDo));
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        Debug.Log("El jugador ha salido del trigger / a morir");

        if (other.tag == "Player") {

            if(obstaculoPrefab == GameEnums.Obstaculos.Agua)
            {
                GetComponent<AudioSource>().Stop();
            }
            
            other.GetComponent<MovePlayer>().hideBotonera();
            other.GetComponent<MovePlayer>().currentActionToPlay = GameEnums.Actions.Stop;
            other.GetComponent<MovePlayer>().canMakeDecisions = false;
            
            // Se obtiene la distancia entre el player y el CheckPoint
            var distToCheckPoint = Vector3.Distance(other.transform.position, checkPoint.position);
            // Se obtinen la distancia entre el player y el RespawnPoint
            var distToRespawn    = Vector3.Distance(other.transform.position, respawnPoint.position);
            // Se comprueba cual esta mas cerca
            if( distToCheckPoint > distToRespawn){
                // El jugador esta mas cerca del RespawnPoint 
              
                Debug.Log("El jugador ha salido del trigger / se resetea el evento");

            }else if( distToCheckPoint < distToRespawn){
                // El jugador esta mas cerca del CheckPoint 
                 Debug.Log("El jugador ha salido del trigger / a morir");

               
                // A life is lost only here; exits nearer the respawnPoint just log, and exactly
                // equal distances take neither branch.
                GameManager.instance.CheckForPlayersLife();
            }


        }
    }

    /// <summary>
    /// Plays the cleared effect on the parent's hierarchy. Most cases blank the first
    /// SpriteRenderer found there to hide the obstacle, RocaTirada does so after its rock
    /// animation, Fire stops the particles, and Fall changes nothing.
    /// </summary>
    public void DoAnimation()
    {
        switch (obstaculoPrefab)
        {
            case GameEnums.Obstaculos.Charco:
                transform.parent.GetComponentInChildren<SpriteRenderer>().sprite = null;
                break;
            
            case GameEnums.Obstaculos.RocaTirada:
                StartCoroutine(playRocaAnimation());
                break;
            case GameEnums.Obstaculos.Tronco:

                if (aud)
                {
                    StartCoroutine(SoundManager.instance.PlayClipSong(aud));
                }
                
                transform.parent.GetComponentInChildren<SpriteRenderer>().sprite = null;
                break;
            
            case GameEnums.Obstaculos.Signal:
            {
                // Signal and Rama act only when a clip is assigned, even though neither plays it
                // here.
                if (aud)
                {
                    transform.parent.GetComponentInChildren<SpriteRenderer>().sprite = null;
                }
                break;
            }
            case GameEnums.Obstaculos.Rama:
                if (aud)
                {
                    transform.parent.GetComponentInChildren<Animator>().Play("ActionTramp");
                }
                break;
            case GameEnums.Obstaculos.Fire:
                transform.parent.GetComponentInChildren<ParticleSystem>().Stop();
                break;
            case GameEnums.Obstaculos.Fall:
                break;
       
        }

        return;
    }

    /// <summary>
    /// Plays the clip if set and the rock-throw animation, then clears the sprite two seconds later
    /// so the throw is seen before the rock vanishes.
    /// </summary>
    public IEnumerator playRocaAnimation()
    {
        
        if (aud)
        {
            StartCoroutine(SoundManager.instance.PlayClipSong(aud));
        }
        transform.parent.GetComponentInChildren<Animator>().Play("TirarRocaAnimation");
        yield return new WaitForSeconds(2);
        transform.parent.GetComponentInChildren<SpriteRenderer>().sprite = null;
        yield return null;
    }
}
