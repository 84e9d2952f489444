using UnityEngine;

public class SpringCollider : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only objects tagged "Ball" are pushed; others collide normally.
    /// </summary>
    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Ball")
        {                        
            // Impulse of 25 against this object's forward axis.
            coll.rigidbody.AddForce(transform.forward * -25, ForceMode.Impulse);
        }
    }
}
