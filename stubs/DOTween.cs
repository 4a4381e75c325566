// A small replacement of DOTween's DORotate, not DOTween itself: it turns a transform's rotation
// from where it is to the end angles over game time, advanced by the engine stand-in's frames.
using System;
using UnityEngine;
using Quaternion = System.Numerics.Quaternion;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DORotate(this Transform target, Vector3 endValue, float duration)
        {
            const float radians = MathF.PI / 180;
            Quaternion from = target.localRotation;
            Quaternion to = Quaternion.CreateFromYawPitchRoll(endValue.y * radians, endValue.x * radians, endValue.z * radians);
            if (duration <= 0)
            {
                target.localRotation = to;
                return;
            }
            float elapsed = 0;
            Engine.tweens.Add(dt =>
            {
                elapsed += dt;
                target.localRotation = Quaternion.Slerp(from, to, Math.Min(1, elapsed / duration));
                return elapsed >= duration;
            });
        }
    }
}
