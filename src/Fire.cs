/*
 * Spawns a "fire" prefab at a given position and rotation and moves it along its local up axis at
 * 10 units per second. On touching a Fish it replaces itself with a Web, and a shot that never
 * hits is destroyed after 2 seconds.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
    float m_moveSpeed = 10f;

    public static Fire Create(Vector3 pos, Vector3 angle)
    {
        var go = Instantiate<GameObject>(Resources.Load<GameObject>("fire"), pos, Quaternion.Euler(angle));
        var fire = go.AddComponent<Fire>();
        Destroy(go, 2f);
        return fire;
    }


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(new Vector3(0, m_moveSpeed * Time.deltaTime, 0));
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.GetComponent<Fish>() == null)
        {
            return;
        }

        Web.Create(transform.position);
        Destroy(gameObject);
    }
}
