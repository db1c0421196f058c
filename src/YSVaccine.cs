/*
 * Counts solved words toward a per-enemy maximum for the vaccine gauge. Reset sets the maximum and
 * zeroes the count, and IncreaseVaccine adds one.
 */
using UnityEngine;

public class YSVaccine
{
    private int m_maxValue;
    private int m_currentValue;

    public int MaxValue
    {
        get
        {
            return m_maxValue;
        }
        set
        {
            m_maxValue = value;
        }
    }

    public int CurrentValue
    {
        get
        {
            return m_currentValue;
        }
        set
        {
            m_currentValue = value;
        }
    }

    public void Reset(int maxValue)
    {
        m_maxValue = maxValue;
        m_currentValue = 0;
    }

    public void IncreaseVaccine()
    {
        m_currentValue++;
    }
}
