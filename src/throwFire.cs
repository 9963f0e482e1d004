/*
 * Spawns a fireObj copy, destroyed automatically half a second later.
 */
using UnityEngine;

public class throwFire : MonoBehaviour
{
    public GameObject fireObj;
    public void ShowFire(){
        GameObject fire = Instantiate(fireObj);
        Destroy(fire,0.5f);
    }
}
