/*
 * Loops a test shot: a coroutine puts the ball at this object's position, waits, plays the shoot
 * animation and sound, resets the goalkeeper, then launches the ball toward the target with random
 * spin. Update sets Time.timeScale to scaleTime every frame, so that value wins over the
 * coroutine's resets to 1.
 */
using System.Collections;
using UnityEngine;

public class ShootTest : MonoBehaviour
{    
    public Transform positionTarget;
    public Ball Ball;

    public GoalKeeper goalKeeper;

    public Vector3 offset;
    public GameObject player;

    public float scaleTime = 1f;
    public bool random = true;

    
    void Start()
    {
        StartCoroutine(FlowShoot());   
    }

    IEnumerator FlowShoot()
    {
        Time.timeScale = 1f;
        player.GetComponent<Animation>().Play("rest");
        Ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Ball.GetComponent<Rigidbody>().Sleep();

        Ball.transform.position = transform.position;

        if (random)
        {
            // When random, the aim shifts up to 0.3 sideways and 0 to 0.4 upward.
            offset = new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(0f, 0.4f), 0f);
        }

        Vector3 directionShoot = (positionTarget.position - transform.position).normalized;
        Ball.owner = null;

        


        yield return new WaitForSeconds(2f);

        player.GetComponent<Animation>().Play("shoot");
        yield return new WaitForSeconds(0.3f);

        player.GetComponent<AudioSource>().Play();

        goalKeeper.gameObject.transform.position = goalKeeper.initial_Position;

        // With a zero offset the launch speed is exactly 20; any offset changes both direction and
        // speed.
        Ball.GetComponent<Rigidbody>().velocity = (directionShoot + offset) *20f;
        Ball.GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f)));

        Time.timeScale = 1f;

        yield return new WaitForSeconds(4f);

        Ball.GetComponent<Rigidbody>().isKinematic = false;

        // Each pass ends by starting the next one, about 6.3 scaled seconds per shot.
        StartCoroutine(FlowShoot());
    }

    // Update is called once per frame
    void Update()
    {
        Time.timeScale = scaleTime;
    }
}
