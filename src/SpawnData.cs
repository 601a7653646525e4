/*
 * Data asset listing boss and enemy prefabs for a minimum-to-maximum level range.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SpawnData", menuName = "Data/SpawnData", order = 1)]
public class SpawnData : ScriptableObject
{
    public int m_MinLv;
    public int m_MaxLv;
    public GameObject[] m_Boss;
    public GameObject[] m_Enemys;
}
