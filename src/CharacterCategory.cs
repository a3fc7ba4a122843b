/*
 * Declares four character categories as an enum, with no other logic.
 */
using UnityEngine;

public enum CharacterCategory
{
    COMMON, RARE, UNIQUE, UNICORN
}
