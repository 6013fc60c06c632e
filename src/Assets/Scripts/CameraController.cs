/*
 * Eases the camera each frame toward the target's x and z plus an offset, with height fixed at the
 * offset's y.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    public Transform target;
    float speed = 5f;
    public float divisor = 1.25f;
    public Vector3 add;

    private void Update(){
        transform.position = Vector3.Lerp(transform.position, new Vector3(target.position.x+add.x,add.y,target.position.z+add.z), speed*Time.deltaTime);
    }
}
