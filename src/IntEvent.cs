/*
 * A serializable UnityEvent carrying one int, so it can show in the Inspector.
 */
using System;
using UnityEngine;


[System.Serializable]
public class IntEvent : UnityEngine.Events.UnityEvent<int> { }
