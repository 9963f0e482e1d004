/*
 * Drives the player character. Arrow keys or the DPADX axis set animator parameters in Update, and
 * FixedUpdate reads them back to set the rigidbody's velocity, so the animator doubles as shared
 * movement state. The public currentActionToPlay decides which button, while canMakeDecisions
 * holds, starts GameManager.instance.StartAnimation. SetAnimationByCurrentAction fires that
 * action's animator trigger and, for a jump, runs a coroutine that moves the body up, applies
 * gravity, then zeroes velocity and gravity. The botonera sprite shows the prompt for an action,
 * and stopPlayer clears the action and turns off both movement and decisions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MovePlayer : MonoBehaviour
{
    private Animator _animator;
    private Rigidbody2D _rigidbody2d;
    private BoxCollider2D boxCollider;
    public SpriteRenderer botonera;
    public Sprite[] buttonList;

    public bool canMove = true;

    public GameObject inWichBackgroundAre;
    private float inverseMoveTime;
    public int lifePlayer = 3;
    public float speed = 1f;
    public GameEnums.Actions currentActionToPlay = GameEnums.Actions.Stop;
    public bool canMakeDecisions;

    private void Start()
    {
        hideBotonera();
        _animator = GetComponent<Animator>();
        _rigidbody2d = GetComponent<Rigidbody2D>();

        inverseMoveTime = 10f;

        canMakeDecisions = true;
    }

    private void Update()
    {
        if (canMove)
        {
            CheckDirection();
        }

        if (canMakeDecisions)
        {
            // Only the first pressed button in this chain is checked, and a button that doesn't
            // match currentActionToPlay does nothing. GetButton stays true on every frame the
            // button is held, while GetKeyDown is true only on the frame the key goes down.
            if (Input.GetButton("Atacar") || Input.GetKeyDown(KeyCode.Q))
            {
                if (currentActionToPlay == GameEnums.Actions.Attack)
                    StartCoroutine(GameManager.instance.StartAnimation());
            }
            else if (Input.GetButton("Protegerse") || Input.GetKeyDown(KeyCode.E))
            {
                if (currentActionToPlay == GameEnums.Actions.Defense)
                    StartCoroutine(GameManager.instance.StartAnimation());
            }
            else if (Input.GetButton("Agacharse") || Input.GetKeyDown(KeyCode.W))
            {
                if (currentActionToPlay == GameEnums.Actions.Crouch)
                    StartCoroutine(GameManager.instance.StartAnimation());
            }
            else if (Input.GetButton("Saltar") || Input.GetKeyDown(KeyCode.R))
            {
                if (currentActionToPlay == GameEnums.Actions.Jump)
                    StartCoroutine(GameManager.instance.StartAnimation());
            }
        }
    }

    private void FixedUpdate()
    {
        if (canMove) Move();
    }

    private IEnumerator Jump(float velX, float velY)
    {
        Debug.Log("Jump 1");
        Vector2 newPostion;
        // In BossLevel the jump goes straight up 2 units; in other scenes it also moves 8 units to
        // the right.
        if (SceneManager.GetActiveScene().name == "BossLevel")
        {
            newPostion = transform.position + new Vector3(0f, 2f);
        }
        else
        {
            newPostion = transform.position + new Vector3(8f, 2f);
        }
        // MovePosition places the body at the new point during the next physics step.
        _rigidbody2d.MovePosition(newPostion);
        yield return new WaitForSeconds(0.5f);
        Debug.Log("Jump 2");
        if (SceneManager.GetActiveScene().name == "BossLevel")
        {
            // Gravity now pulls the player back down during the following half second.
            _rigidbody2d.gravityScale = 1.5f;
        }
        else
        {
            _rigidbody2d.gravityScale = 2.2f;
        }

        
        Debug.Log("Jump 3");
        yield return new WaitForSeconds(0.5f);
        // The player is fully stopped before movement is re-enabled.
        _rigidbody2d.velocity = Vector2.zero;
        // Zero gravity keeps the player at its height while walking, since Move sets only
        // horizontal velocity.
        _rigidbody2d.gravityScale = 0;
        canMove = true;
        Debug.Log("Jump 4");
        yield return null;
    }


    private void CheckDirection()
    {
        if (canMove)
        {
            // DPADX must read exactly -1 or 1; partial axis values count as no input.
            if (Input.GetKey(KeyCode.LeftArrow) || Input.GetAxis("DPADX") == -1f)
                WalkAnimation(-1f,0f,true);
            
            else if (Input.GetKey(KeyCode.RightArrow) || Input.GetAxis("DPADX") == 1f)
                WalkAnimation(1f,0f,true);
            else
                _animator.SetBool("Moving", false);
        }
    }

    private void Move()
    {
        // VelX is -1 or 1 from WalkAnimation, so with speed 1 the velocity is one unit per second
        // left or right.
        var velX = _animator.GetFloat("VelX");
        var movingSprite = _animator.GetBool("Moving");

        if (movingSprite == true)
            _rigidbody2d.velocity = new Vector2(velX, 0) * speed;
        else
            _rigidbody2d.velocity = Vector2.zero;
    }

    private void WalkAnimation(float x, float y, bool moving)
    {
        _animator.SetFloat("VelX", x);
        _animator.SetBool("Moving", moving);
    }

    public void setCanMove(bool b)
    {
        canMove = b;

        // Stopping also clears velocity and Moving, because FixedUpdate no longer calls Move to do
        // so once canMove is false.
        if (!b)
        {
            _rigidbody2d.velocity = Vector2.zero;
            _animator.SetBool("Moving", false);
        }
    }

    public bool getCanMove()
    {
        return canMove;
    }

    public void stopPlayer()
    {
        currentActionToPlay = GameEnums.Actions.Stop;
        canMakeDecisions = false;
        setCanMove(false);
    }

    public void showBotonera(GameEnums.Actions action)
    {
        // The action's integer value picks the sprite, so Crouch (3) shows buttonList[3]; an
        // action past the array's end throws.
        botonera.sprite = buttonList[(int)action];
        botonera.enabled = true;
    }

    public void hideBotonera()
    {
        botonera.enabled = false;
    }

    public void SetAnimationByCurrentAction()
    {
        Debug.Log("boss level SetAnimationByCurrentAction");
        switch (currentActionToPlay)
        {
            // La accion es ataque
            case GameEnums.Actions.Attack:
                GetComponent<Animator>().SetTrigger("attack");
                break;
            case GameEnums.Actions.Defense:
                GetComponent<Animator>().SetTrigger("defense");
                break;
            case GameEnums.Actions.Jump:
                Debug.Log("JUMP ANIMATION");
                GetComponent<Animator>().SetTrigger("jump");
                // Sets Moving on the object tagged Player, which Move reads whenever canMove is
                // true.
                GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("Moving", true);
                // The jump coroutine takes about one second over its two half-second waits before
                // it sets canMove back to true.
                StartCoroutine(Jump(10f, 100f));
                break;
            case GameEnums.Actions.Crouch:
                GetComponent<Animator>().SetTrigger("crouch");
                break;
            case GameEnums.Actions.Stop:
                break;
        }
    }
}
