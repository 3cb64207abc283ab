/*
 * Reference-counted waiting overlay. Each ShowWaiting call adds one to a shared count and creates
 * the overlay if it is missing. DestroyWaiting removes one, or clears the count when forced, and
 * closes the overlay at zero. The spinner stays hidden until the first call's delay has passed.
 */
using UnityEngine;

public class UI_Waiting : MonoBehaviour
{
    public static bool IsShow = true;
    static int s_Count = 0;
    float m_Delay = 0f;
    float m_Time = 0f;

    public static void ShowWaiting(float delay = 0f)
    {
        if (!IsShow)
        {
            return;
        }
        s_Count++;
        if (UIFactory.FindUI<UI_Waiting>() == null)
        {
            UI_Waiting ui = UIFactory.CreateGetUI<UI_Waiting>();
            ui.m_Delay = delay;
            // Only the first call's delay applies; later calls while the overlay is open just add
            // to the count.
            ui.transform.Find("quan").gameObject.SetActive(delay <= 0f);
        }
    }

    public static void DestroyWaiting(bool isForce = false)
    {
        // Example: a count of 3 becomes 2; a count of 1 or 0, or any forced call, becomes 0 and
        // closes the overlay.
        s_Count = (isForce || s_Count <= 1) ? 0 : s_Count - 1;
        if (s_Count == 0)
        {
            UIFactory.DestroyUI<UI_Waiting>();
        }
    }

    void Update()
    {
        m_Time += Time.deltaTime;
        if (m_Time >= m_Delay)
        {
            transform.Find("quan").gameObject.SetActive(true);
        }
    }
}
