/*
 * Empty MonoBehaviour whose instances only host coroutines started by loaders.
 */
using UnityEngine;

public class DownLoadCoroutine : MonoBehaviour
{
}
