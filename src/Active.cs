/*
 * Turns this object toward a target once the target is within Range. On each frame it does so, it
 * casts a ray toward the target and logs a hit when the first collider struck on the masked layers
 * is tagged Player.
 */
using UnityEngine;
using System.Collections;

public class Active : MonoBehaviour
{
    public GameObject target;
    public int Range;
    public bool isRayhit;
    public GameObject ball;
    RaycastHit hit;
    /// <summary>
    /// The default 1 &lt;&lt; 8 limits the ray to layer 8 only.
    /// </summary>
    public int layerMask = 1 << 8;
    public float speed = 50f;

    void Start()
    {
        MoveRay();
    }

    void Update()
    {
        float distFromPlayer = Vector3.Distance(target.transform.position, gameObject.transform.position);
        if (distFromPlayer < Range)
        {
            // The interpolation factor of 3 * deltaTime turns the object gradually instead of
            // snapping it to face the target.
            gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation,
                Quaternion.LookRotation(target.transform.position - gameObject.transform.position), 3 * Time.deltaTime);
            MoveRay();
        }
    }

    void MoveRay()
    {
        Vector3 targetDir = target.transform.position - (transform.position);
        if (Physics.Raycast(transform.position, targetDir, out hit, 1000, layerMask))
        {
            Debug.DrawRay(transform.position, targetDir);
            if (hit.collider.gameObject.tag == "Player")
            {
                StartCoroutine(WaitForRayCast());
                Debug.Log("Active Hit");
            }
        }
    }

    IEnumerator WaitForRayCast()
    {
        yield return new WaitForSeconds(2f);
    }
}
