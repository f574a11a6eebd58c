/*
 * Holds the money balance, level and UI, and Start sets the static instance that other scripts
 * read. Each frame the level steps at most one up or down against the levelByMoney thresholds, and
 * the level indexes oneShootCosts to give the shot price.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public int money = 1000;

    [SerializeField] int[] oneShootCosts = new int[] {
        5, 10, 20, 30, 40,
        50, 60, 70, 80, 90,
        100, 200, 300, 400, 500,
        600, 700, 800, 900, 1000 };

    [SerializeField] int[] levelByMoney = new int[]
    {
        1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000
    };
    public Text moneyText;
    public Text levelText;

    public Button restartBtn;
    public int level;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        restartBtn.gameObject.SetActive(false);
        setLevel();
        setMoney(0);
    }

    void setLevel()
    {
        levelText.text = string.Format("LV. {0}", level + 1);
    }

    public void setMoney(int value)
    {
        this.money += value;
        moneyText.text = string.Format("${0}", money);
    }

    public int getLevelByMoney()
    {
        // The level moves one step per frame: with money 6000 at level 0, 6000 >= 2000 lifts it to
        // 1, the next frame lifts it to 2, and it stays at 2 because 6000 < 10000.
        if (money < levelByMoney[level])
        {
            if (level > 0)
            {
                level--;
            }
        }
        else if (level < levelByMoney.Length - 1)
        {
            if (money >= levelByMoney[level + 1])
            {
                level++;
            }
        }

        setLevel();
        return level;
    }

    /// <summary>
    /// 한번 발사 가격
    /// </summary>
    public int getOneShootCost()
    {
        return oneShootCosts[level];
    }

    // Update is called once per frame
    void Update()
    {
        getLevelByMoney();
    }
}
