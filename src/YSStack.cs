/*
 * A last-in, first-out stack over a list whose end is the top.
 */
using System.Collections.Generic;
using UnityEngine;

public class YSStack
{
	private List<object> m_list = new List<object>();

	public int Count
	{
		get { return m_list.Count; }
	}

	public void Push(object obj, bool removeDuplicate = false) 
	{        
		if (removeDuplicate && m_list.Count > 0)
		{
			for (int i = m_list.Count - 1; i >= 0; i--) 
			{ 
				// == on object compares references; walking backward keeps RemoveAt from skipping
				// items, so the pushed object ends up only on top.
				if (m_list[i] == obj) { m_list.RemoveAt(i); } 
			}
		}
		m_list.Add(obj);
	}

	public object Peek() 
	{
		object obj = null;
		// An empty stack gives null rather than throwing, as Pop does.
		if (m_list.Count > 0) { obj = m_list[m_list.Count - 1]; } 
		return obj;
	}

	public object Pop() 
	{
		object obj = null;
		if (m_list.Count > 0)
		{
			obj = m_list[m_list.Count - 1];
			m_list.RemoveAt(m_list.Count - 1);
		}
		return obj;
	}
}
