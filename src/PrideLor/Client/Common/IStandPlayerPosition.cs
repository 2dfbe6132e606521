/*
 * Read-only contract exposing an array of Transforms where players stand.
 */
using UnityEngine;

namespace PrideLor.Client.Common
{
    public interface IStandPlayerPosition
    {
        Transform[] PlayerPosition
        {
            get;
        }
    }
}
