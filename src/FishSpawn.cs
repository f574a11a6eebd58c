/*
 * Every 2 seconds spawns one fish at a random viewport point, unless fishCount has reached
 * maxFishCount. The count drops again through each fish's OnDeath callback.
 */
using UnityEngine;

public class FishSpawn : MonoBehaviour
{
    public float timer;
    public int fishCount;
    public int maxFishCount = 30;

    public int maxIndex;

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;

        if (timer <= 0)
        {
            timer = 2f;

            if (fishCount >= maxFishCount)
            {
                return;
            }

            var value = 2 + GameManager.instance.level;
            // Picks a type from 1 to 2+level. The clamp covers Random.value returning 1: at level
            // 0 the value is 2, and 1+(int)(1*2)=3 clamps to 2.
            var fishIndex = 1 + (int)(Random.value * value);
            if(fishIndex > value)
            {
                fishIndex = value;
            }

            //생성
            fishCount++;
            var prefab = Resources.Load<GameObject>("fish" + fishIndex);

            var z = Camera.main.transform.position.z;
            var pos = Camera.main.ViewportToWorldPoint(new Vector3(Random.value, Random.value, -z));

            var target = Random.value > 0.5 ? Fish.Target.left : Fish.Target.Right;
            var fish = Fish.Create(prefab, target, pos);
            fish.OnDeath += FishDeath;
        }
    }

    void FishDeath(Fish fish)
    {
        fishCount--;
    }
}
