/*
 * Holds the scene name recorded before loading the next scene.
 */
using UnityEngine;

public class Globe
{
    public static string nextSceneName;
}
