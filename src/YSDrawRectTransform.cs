/*
 * On each scene-view gizmo pass, reads its RectTransform and sets the gizmo colour to white.
 */
using UnityEngine;

public class YSDrawRectTransform : MonoBehaviour {


	void OnDrawGizmos()
	{
		RectTransform rt = this.GetComponent<RectTransform>();
		Gizmos.color = Color.white;
	}
}
