/*
 * Serializable settings for one effect: its start time, the object used, its position, rotation
 * and scale, its sorting layer and order, and flags for inspector foldouts.
 */
using UnityEngine;

[System.Serializable]
public class EffectData  
{
    public bool m_bFoldoutOpen = true;
    public float m_fTimeSec;

    public GameObject m_goEffect;

    public bool m_bTransformFoldout = true;
    public Vector3 m_goPos = new Vector3(0, 0, 0);
    public Vector3 m_goRotation = new Vector3(0, 0, 0);
    public Vector3 m_goScale = new Vector3(1.0f,1.0f,1.0f);

    public bool m_bSortingFoldout = true;
    public int m_SortingLayerID;
    public int m_SortingOrder;
}
