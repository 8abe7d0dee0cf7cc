/*
 * Holds a reference to an entity's stats; its OnEnable hook does nothing.
 */
using UnityEngine;

public class EntityBattleStats : MonoBehaviour
{
    public EntityStats MyStats;

    void OnEnable()
    {
    }
}
