// Stand-in for NGUI's ActiveAnimation: plays an Animation forward, or in reverse from its end. The
// direction is AnimationOrTween.Direction, which the game's own assembly defines
// (src/AnimationOrTween/PDefine.cs), so it comes in as an Enum: 1 forward, -1 reverse, 0 the other
// way from the last play.
using System;
using UnityEngine;

public static class ActiveAnimation
{
    public static void Play(Animation anim, Enum playDirection)
    {
        int dir = Convert.ToInt32(playDirection);
        foreach (AnimationState state in anim)
        {
            float speed = Mathf.Abs(state.speed);
            state.speed = dir > 0 || (dir == 0 && state.speed < 0f) ? speed : -speed;
        }
        anim.Play();
        foreach (AnimationState state in anim)
        {
            if (state.speed < 0f)
            {
                state.time = state.length;
            }
        }
    }
}
