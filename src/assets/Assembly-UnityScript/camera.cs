/*
 * Holds this object at the distanceX, distanceY offset from the object named car, with z fixed at
 * -10, re-placing it in LateUpdate after the car has moved.
 */
using UnityEngine;
[System.Serializable]
public class camera : MonoBehaviour
{
    public float distanceX;
    public float distanceY;
    private Transform carTransform;
    public virtual void  Start (){
        carTransform = (Transform)GameObject.Find("car").GetComponent(typeof(Transform));
        PlaceCamera();
    }
    public virtual void  LateUpdate (){
        PlaceCamera();
    }
    public virtual void  PlaceCamera (){
        gameObject.transform.position = new Vector3(carTransform.position.x + distanceX, carTransform.position.y + distanceY, -10);
    }
}
