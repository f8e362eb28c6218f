/*
 * Turns this object every frame to face the object tagged MainCamera, which is looked up once in
 * Start.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    GameObject target;

    void Start()
    {
        this.target = GameObject.FindWithTag("MainCamera").gameObject;
    }

    void Update()
    {
        this.transform.LookAt(target.transform.position);
    }
}
