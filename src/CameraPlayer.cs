using UnityEngine;

/// <summary>
/// Follows the player on x and z only, and y keeps its scene value. player is hidden in the
/// inspector, so Start finds the scene's Player object.
/// </summary>
public class CameraPlayer : MonoBehaviour
{
    [HideInInspector]
    public GameObject player; //Public variable to store a reference to the player game object
    public bool CamaraFija;
    private Vector3 oldPosition;
    
    
    [Range(0.0f,10)]
    public float speedY = 2f;
    [Range(0.0f,10)]
    public float speedZ = 2f;
    
    [Range(0.0f,10)]
    public float speedX = 2f;
    
    [Range(0.0f,10)]
    public float offsetY = 6f;
    [Range(0.0f,10)]
    public float offsetZ = 4f;
    [Range(0.0f,25)]
    public float offsetX = 23f;

    private void Start()
    {
        player = GameObject.Find("Player");
    }

    private void FixedUpdate()
    {
        // EnterFondo sets CamaraFija while the player is inside its zone, and the camera then
        // holds still.
        if(!CamaraFija){
            // Each step closes that fraction of the gap, so speed 2 at 0.02 s moves 4% closer.
            float moveZ = ( speedZ ) * Time.deltaTime;
            float moveX = ( speedX ) * Time.deltaTime;
            
            Vector3 newPos = transform.position;
            
            newPos.y = transform.position.y;
            newPos.z = Mathf.Lerp( transform.position.z, player.transform.position.z + offsetZ ,  moveZ);
            newPos.x = Mathf.Lerp( transform.position.x, player.transform.position.x + offsetX ,  moveX);

            transform.position = newPos;
        }
    }
}
