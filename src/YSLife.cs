/*
 * Tracks a life count that the increase and decrease methods keep between zero and a maximum;
 * Reset sets both values to the same number.
 */
using UnityEngine;

public class YSLife
{
    private int m_maxLife;
    private int m_remainLife;

    public int MaxLife
    {
        get { return m_maxLife; }
        set { m_maxLife = value; }
    }

    public int RemainLife
    {
        get { return m_remainLife; }
        set { m_remainLife = value; }
    }

    public void Reset(int maxLife)
    {
        m_maxLife = maxLife;
        m_remainLife = maxLife;
    }

    public void IncreaseLife(int amount)
    {
        // Clamp caps healing at the maximum; for example, max 3, remaining 2 and amount 5 gives 3.
        m_remainLife = Mathf.Clamp(m_remainLife + amount, 0, m_maxLife);
    }

    public void DecreaseLife()
    {
        m_remainLife = Mathf.Clamp(m_remainLife - 1, 0, m_maxLife);
    }

    /// <summary>
    /// Zero or below counts as dead; the property setters do not clamp, so a negative value set
    /// directly also counts as dead.
    /// </summary>
    public bool IsDead()
    {
        if (m_remainLife > 0)
        {
            return false;
        }
        return true;
    }
}
