using System.Linq;
using UnityEngine;
using Xunit;

// The scene is static state: all tests stay in this one class so that they run one at a time.
public class JobTests
{
    GameManager m_manager;
    FishSpawn m_spawn;
    Connon m_connon;

    public JobTests()
    {
        (m_manager, m_spawn, m_connon) = Program.BuildScene();
        Input.mouseButtons[0] = false;
        // Only the spawning tests let fish spawn at random points.
        m_spawn.gameObject.SetActive(false);
        run(0.01f);
    }

    static void run(float seconds)
    {
        for (var i = 0; i < seconds * 60; i++)
        {
            Engine.Frame(1f / 60);
        }
    }

    static T[] all<T>() where T : Component
    {
        return Engine.scene.Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    Fish fish(int type, float x)
    {
        var fish = Fish.Create(Resources.Load<GameObject>("fish" + type), Fish.Target.Right, new Vector3(x, 0, 0));
        fish.OnDeath += f => m_spawn.fishCount--;
        return fish;
    }

    [Fact]
    public void StartShowsLevelAndMoneyAndHidesRestart()
    {
        Assert.False(m_manager.restartBtn.gameObject.activeSelf);
        Assert.Equal("LV. 1", m_manager.levelText.text);
        Assert.Equal("$1000", m_manager.moneyText.text);
    }

    [Fact]
    public void HeldButtonAimsAtMouseAndFiresEveryTenthSecond()
    {
        Input.mousePosition = new Vector3(960, 360, 0);
        Input.mouseButtons[0] = true;
        run(0.01f);
        Assert.True(m_connon.transform.eulerAngles.z < 0);
        var shot = all<Fire>().Single().transform.position;
        Assert.Equal(1f, Vector3.Distance(shot, m_connon.transform.position), 3);
        run(0.49f);
        var shots = all<Fire>().Length;
        Assert.InRange(shots, 5, 6);
        Assert.Equal("$" + (1000 - 5 * shots), m_manager.moneyText.text);

        Input.mousePosition = new Vector3(320, 360, 0);
        run(0.01f);
        Assert.True(m_connon.transform.eulerAngles.z > 0);
        shots = all<Fire>().Length;
        Input.mouseButtons[0] = false;
        run(0.5f);
        Assert.Equal(shots, all<Fire>().Length);
    }

    [Fact]
    public void LastAffordableShotFiresThenOnlyRestartShows()
    {
        m_manager.setMoney(-995);
        Input.mouseButtons[0] = true;
        run(1f);
        Assert.Single(all<Fire>());
        Assert.Equal("$0", m_manager.moneyText.text);
        Assert.True(m_manager.restartBtn.gameObject.activeSelf);
    }

    [Fact]
    public void ShotFliesTwoSecondsAndBecomesNetOnlyOnFish()
    {
        Object.Instantiate(Resources.Load<GameObject>("explosion"), new Vector3(2, 0, 0), Quaternion.identity);
        var shot = Fire.Create(new Vector3(), new Vector3(0, 0, -90));
        run(1f);
        Assert.Equal(10f, shot.transform.position.x, 1);
        Assert.Equal(0f, shot.transform.position.y, 1);
        run(0.9f);
        Assert.Single(all<Fire>());
        run(0.2f);
        Assert.Empty(all<Fire>());

        fish(3, 3);
        Fire.Create(new Vector3(), new Vector3(0, 0, -90));
        run(0.5f);
        Assert.Empty(all<Fire>());
        var net = all<Web>().Single().transform.position;
        Assert.Equal(0f, net.y, 3);
        Assert.InRange(net.x, 1.5f, 4f);
    }

    [Fact]
    public void NetHitsEachTouchedFishOnceAndGoesHalfSecondAfter()
    {
        var small = fish(1, 0);
        var big = fish(2, 0.6f);
        Web.Create(new Vector3(0.3f, 0, 0));
        run(0.4f);
        Assert.Equal("$1003", m_manager.moneyText.text);
        Assert.Equal(new[] { big }, all<Fish>());
        Assert.Single(all<Web>());
        run(0.2f);
        Assert.Empty(all<Web>());

        Web.Create(big.transform.position);
        Web.Create(big.transform.position);
        run(0.02f);
        Assert.Empty(all<Fish>());
        Assert.Equal("$1009", m_manager.moneyText.text);
    }

    [Fact]
    public void CatchShowsExplosionPaysAndFreesSpawnSlot()
    {
        m_spawn.gameObject.SetActive(true);
        run(0.01f);
        var caught = all<Fish>().Single();
        var type = caught.m_fishType;
        caught.OnDamage(5 * type - 1);
        caught.OnDamage(1);
        Assert.Equal(0, m_spawn.fishCount);
        Assert.Equal("$" + (1000 + (int)(type * 0.65f * 5)), m_manager.moneyText.text);
        run(0.05f);
        Assert.Contains(Engine.scene, o => o.name == "explosion");
        Assert.Empty(all<Fish>());
        run(0.1f);
        Assert.DoesNotContain(Engine.scene, o => o.name == "explosion");
    }

    [Fact]
    public void LifeAndRewardFollowTypeAndShotCost()
    {
        m_manager.level = 1;
        var caught = fish(3, 0);
        caught.OnDamage(29);
        Assert.Equal("$1000", m_manager.moneyText.text);
        caught.OnDamage(1);
        Assert.Equal("$1019", m_manager.moneyText.text);
    }

    [Fact]
    public void SpawnsEveryTwoSecondsOnScreenWithTypesUpToTwoPlusLevel()
    {
        m_spawn.gameObject.SetActive(true);
        run(1.9f);
        Assert.Single(all<Fish>());
        run(0.2f);
        Assert.Equal(2, all<Fish>().Length);
        run(18f);
        Assert.Equal(10, m_spawn.fishCount);
        Assert.All(all<Fish>(), f => Assert.InRange(f.m_fishType, 1, 2));
        Assert.All(all<Fish>(), f => Assert.InRange(f.transform.position.y, -5f, 5f));
        Assert.Contains(all<Fish>(), f => f.m_fishType == 2);
    }

    [Fact]
    public void SpawnStopsAtCapAndResumesWhenFishIsCaught()
    {
        m_spawn.gameObject.SetActive(true);
        m_spawn.maxFishCount = 2;
        run(6f);
        var caught = all<Fish>()[0];
        Assert.Equal(2, all<Fish>().Length);
        caught.OnDamage(5 * caught.m_fishType);
        run(2f);
        Assert.Equal(2, all<Fish>().Length);
        Assert.DoesNotContain(caught, all<Fish>());
    }

    [Fact]
    public void FishSwimsToEdgeFacingHeadingAndTurnsBack()
    {
        var swimmer = fish(1, 0);
        run(0.5f);
        Assert.Equal(8.89f, swimmer.m_tragetPosition.x, 2);
        Assert.Equal(1f, swimmer.transform.localScale.x);
        Assert.Equal(1f, Vector3.Distance(new Vector3(), swimmer.transform.position), 1);
        run(5f);
        Assert.Equal(Fish.Target.left, swimmer.target);
        Assert.Equal(-8.89f, swimmer.m_tragetPosition.x, 2);
        Assert.Equal(-1f, swimmer.transform.localScale.x);
    }

    [Fact]
    public void LevelStepsTowardMoneyBandAndSetsShotCost()
    {
        m_manager.setMoney(4000);
        run(0.01f);
        Assert.Equal("LV. 2", m_manager.levelText.text);
        Assert.Equal(10, m_manager.getOneShootCost());
        run(0.5f);
        Assert.Equal("LV. 3", m_manager.levelText.text);
        Assert.Equal(20, m_manager.getOneShootCost());
        m_manager.setMoney(-4500);
        run(0.01f);
        Assert.Equal("LV. 2", m_manager.levelText.text);
        run(0.5f);
        Assert.Equal("LV. 1", m_manager.levelText.text);
    }
}
