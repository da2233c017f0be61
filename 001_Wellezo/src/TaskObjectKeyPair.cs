/*
 * Serializable record pairing an integer task with its completed and in-progress objects.
 */
using UnityEngine;
using System;

[Serializable]
public class TaskObjectKeyPair
{
    public int task;
    public GameObject complete;
    public GameObject inprogress;
}
