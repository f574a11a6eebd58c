/*
 * Turns this object toward the mouse while the left button is held, and fires a Fire at most every
 * 0.1 seconds, charging GameManager's current shot cost; when money can't cover a shot, the
 * restart button is shown instead.
 */
using UnityEngine;

public class Connon : MonoBehaviour
{
    float m_Timer;

    // Update is called once per frame
    void Update()
    {
        UpdateMethod();
    }

    void UpdateMethod()
    {
        m_Timer -= Time.deltaTime;
        var mouse = Input.mousePosition;
        mouse = Camera.main.ScreenToWorldPoint(mouse);

        var pos = transform.position;

        if (Input.GetMouseButton(0))
        {
            // Vector2.Angle is unsigned (0 to 180) from up, so a mouse to the right is negated for
            // clockwise z rotation: directly right gives 90, then -90.
            var angle = Vector2.Angle(mouse - pos, Vector3.up);
            if (mouse.x > pos.x)
            {
                angle = -angle;
            }

            transform.eulerAngles = new Vector3(0, 0, angle);

            if (m_Timer <= 0f)
            {
                if (GameManager.instance.money >= GameManager.instance.getOneShootCost())
                {
                    m_Timer = 0.1f;
                    Fire.Create(transform.TransformPoint(0, 1f, 0), new Vector3(0, 0, angle));
                    GameManager.instance.setMoney(-GameManager.instance.getOneShootCost());
                }
                else
                {
                    GameManager.instance.restartBtn.gameObject.SetActive(true);
                }
            }
        }
    }
}
