/*
 * Swims a spawned fish back and forth between random heights on the left and right screen edges,
 * flipping its sprite to face the way it moves. Its life comes from the shot cost and the number
 * in its prefab name. Hits subtract damage, and the fatal hit plays an explosion, pays a reward
 * and calls OnDeath before the fish is destroyed.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{
    public enum Target {
        left,
        Right
    }

    float m_moveSpeed = 2f;
    int m_life = 10;
    public int m_fishType = 1;

    public Vector3 m_tragetPosition;
    public Target target = Target.Right;
    public delegate void VoidDeleage(Fish fish);
    public VoidDeleage OnDeath;

    public static Fish Create(GameObject prefab, Target target, Vector3 pos)
    {
        var fish = Instantiate<GameObject>(prefab, pos, Quaternion.identity).AddComponent<Fish>();
        fish.target = target;

        var cost = GameManager.instance.getOneShootCost();
        // Prefab names must be "fish" followed by an integer: "fish3" gives type 3, and with shot
        // cost 10 its life is 30, so three hits of damage 10 kill it.
        fish.m_fishType = int.Parse(prefab.name.Replace("fish", ""));
        fish.m_life = cost * fish.m_fishType;
        return fish;

    }

    // Start is called before the first frame update
    void Start()
    {
        SetTarget();
    }

    void SetTarget()
    {
        var r = Random.value;

        var scale = this.transform.localScale;
        scale.x = Mathf.Abs(scale.x) * (this.target == Target.Right ? 1 : -1);
        this.transform.localScale = scale;

        var z = Camera.main.transform.position.z;
        // (int)target is 0 for left and 1 for right, so x lands on that viewport edge and y at the
        // random height r.
        m_tragetPosition = Camera.main.ViewportToWorldPoint(new Vector3((int)target, 1f * r, -z));
    }

    // Update is called once per frame
    void Update()
    {
        UpdatePosition();
    }

    void UpdatePosition()
    {
        var pos = Vector3.MoveTowards(transform.position, m_tragetPosition, m_moveSpeed * Time.deltaTime);

        var dis = Vector3.Distance(pos, m_tragetPosition);
        if (dis < 0.1f)
        {
            this.target = this.target == Target.Right ? Target.left : Target.Right;
            SetTarget();
        }

        transform.position = pos;
    }

    public void OnDamage(int damage)
    {
        m_life -= damage;

        // Only the hit that ends its life kills it; later hits before Destroy do nothing.
        if(m_life <= 0 && m_life + damage > 0)
        {
            var go = Instantiate<GameObject>(
                Resources.Load<GameObject>("explosion"), 
                transform.position, transform.rotation);
            Destroy(go, 0.1f);

            // The reward is 65% of type times shot cost, truncated: type 3 at cost 10 pays 19.
            GameManager.instance.setMoney((int)(m_fishType * 0.65f* GameManager.instance.getOneShootCost()));

            OnDeath(this);
            Destroy(gameObject);
        }
    }

}
