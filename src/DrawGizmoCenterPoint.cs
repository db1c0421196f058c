using UnityEngine;

public class DrawGizmoCenterPoint : MonoBehaviour 
{

	public float m_pointSize = 0.2f;


#if UNITY_EDITOR

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.white;
		Gizmos.DrawSphere(this.transform.position, m_pointSize);
	}

#endif
}
