/*
 * ScriptableObject asset that stores an array of strings.
 */
using UnityEngine;


public class StringHolder : ScriptableObject {
    public string[] content;
}
