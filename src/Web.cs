using UnityEngine;

public class Web : MonoBehaviour
{
    public static Web Create(Vector3 pos)
    {
        var go = Instantiate<GameObject>(Resources.Load<GameObject>("Web"), pos, Quaternion.identity);
        var web = go.AddComponent<Web>();
        // Removes only the component after two seconds, not the object.
        Destroy(web, 2f);
        return web;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        var fish = collision.GetComponent<Fish>();
        if(fish == null)
        {
            return;
        }

        // Damage equals current shot cost; each fish the net touches is hit once.
        fish.OnDamage(GameManager.instance.getOneShootCost());
        // Net stays half a second so nearby fish can also be hit.
        Destroy(gameObject, 0.5f);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
