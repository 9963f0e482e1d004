/*
 * Drives the boss. Whenever it is not busy, it picks a random movement, plays the motive cue for
 * the action that counters it and arms the player's MovePlayer with that action. It stays busy
 * until SetAnimationByCurrentAction, started from GameManager.StartAnimation, finishes, or until
 * GameManager.CheckForPlayersLife clears isDoingAction. Each Espera turn that reaches
 * SetAnimationByCurrentAction costs the dragon one life, and at zero scene index 0 is loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
public class DragonAI : MonoBehaviour
{

    public GameEnums.DragonMovements currentMovement;
    private Animator anm;
    
    // Boss life
    public int DragonLife = 5;

    /// <summary>
    /// True from the moment a movement is chosen; Update picks a new one only after something sets
    /// it back to false.
    /// </summary>
    public bool isDoingAction;

    // Start is called before the first frame update
    void Start()
    {
        anm = this.gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isDoingAction)
        {
            DoAnAction();
        }
        Debug.Log("Dragons life> " + DragonLife);
        
        if (DragonLife <= 0)
        {
            SceneManager.LoadScene(0);
        }
    }

     void DoAnAction()
    {
        isDoingAction = true;
        // Random.Range with integer bounds excludes the upper one, so this yields 0 to 3 before
        // the cast.
        currentMovement = (GameEnums.DragonMovements)Random.Range(0, 4);
        switch (currentMovement)
        {
            // Each movement is paired with its counter action: Fuego with Defense, Garra with
            // Crouch, Colazo with Jump, and Espera with Attack.
            case GameEnums.DragonMovements.Fuego:
                Debug.Log("Dragon elije FUEGO!");
                StartCoroutine(SoundManager.instance.PlayMotiveSong(GameEnums.Actions.Defense));
                
               GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().currentActionToPlay = GameEnums.Actions.Defense;
               GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().showBotonera( GameEnums.Actions.Defense );
                break;
            case GameEnums.DragonMovements.Garra:
                Debug.Log("Dragon elije Garra!");
                StartCoroutine(SoundManager.instance.PlayMotiveSong(GameEnums.Actions.Crouch));
                GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().currentActionToPlay = GameEnums.Actions.Crouch;
                GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().showBotonera( GameEnums.Actions.Crouch );
                break;
            case GameEnums.DragonMovements.Colazo:
                Debug.Log("Dragon elije Colazo!");
                StartCoroutine(SoundManager.instance.PlayMotiveSong(GameEnums.Actions.Jump));
                
                GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().currentActionToPlay = GameEnums.Actions.Jump;
                GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().showBotonera( GameEnums.Actions.Jump );
                break;
            case GameEnums.DragonMovements.Espera:
                Debug.Log("Dragon elije Espera!");
                StartCoroutine(SoundManager.instance.PlayMotiveSong(GameEnums.Actions.Attack));
                
                GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().currentActionToPlay = GameEnums.Actions.Attack;
                GameObject.FindGameObjectWithTag("Player").GetComponent<MovePlayer>().showBotonera( GameEnums.Actions.Attack );
                break;
            default:
                break;
                
        }
        
    }

    /// <summary>
    /// Fires the animation trigger for the chosen movement, taking a life on Espera or any unlisted
    /// value. After two seconds and one more frame, it frees the dragon to choose again.
    /// </summary>
    public IEnumerator  SetAnimationByCurrentAction()
    { 
        
        switch (currentMovement)
        {
            case GameEnums.DragonMovements.Fuego:
                anm.SetTrigger("fire");
                break;
            
            case GameEnums.DragonMovements.Garra:
                anm.SetTrigger("claw");         
                break;
        
            case GameEnums.DragonMovements.Colazo:
                anm.SetTrigger("tail");
                break;
            case GameEnums.DragonMovements.Espera:
                anm.SetTrigger("hurt");
                DragonLife--;
                break;
            default:
                DragonLife--;
                break;
        }

        yield return new WaitForSeconds(2);
        
        yield return null;
        isDoingAction = false;
    }
}
