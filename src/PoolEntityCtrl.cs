/*
 * Tags a GameObject with the EntityType that PoolDict uses to release it.
 */
using UnityEngine;

public class PoolEntityCtrl : MonoBehaviour
{
    private EntityType entityType;
    public EntityType EntityType { get => entityType; set => entityType = value; }
}
