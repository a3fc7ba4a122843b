/*
 * Declares pooled entity kinds and a serializable record pairing a kind with a prefab and initial
 * count.
 */
using UnityEngine;

public enum EntityType
{
    /// <summary>
    /// Invalid is the first member, value zero, so an unset entityType reads as Invalid.
    /// </summary>
    Invalid,
    GiftCoin,
    BrokenHeroCube,
    Enemy,
    BattleCoin,
    PointFlag
}

[System.Serializable]
public struct PoolData
{
    [SerializeField]
    public EntityType entityType;
    [SerializeField]
    public GameObject prefObject;
    [SerializeField]
    public int initCount;
}
