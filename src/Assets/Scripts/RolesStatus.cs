/*
 * Serializable health and move-speed values; the current speed is hidden in the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class RolesStatus {

    public int CurrentHealth;
    public int MaxHealth;

    [HideInInspector]
    public float CurrentMoveSpeed;
    public float DefaultMoveSpeed;
}
