/*
 * Each late frame, editor included, aims this object at m_TargetOffset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraTarget : MonoBehaviour 
{
	public Transform m_TargetOffset;

	void LateUpdate()
	{
		transform.LookAt(m_TargetOffset);
	}
}
