// Stand-in for the iTween plug-in: the GameObject tweens the scripts call (MoveBy, RotateBy, ScaleBy, ScaleTo), iTween.Stop and EaseType.
using System;
using UnityEngine;

public enum EaseType
{
    easeInOutCubic,
    easeInExpo,
    easeInBack,
    easeOutBack,
    easeOutBounce,
    easeInOutElastic
}

public static class iTweenExtensions
{
    public static void MoveBy(this GameObject target, Vector3 amount, float time, float delay, EaseType ease, LoopType? loop = null)
    {
        iTween.Begin(target, iTween.Kind.Move, amount, time, delay, ease, loop);
    }

    public static void RotateBy(this GameObject target, Vector3 amount, float time, float delay, EaseType ease, LoopType? loop = null)
    {
        iTween.Begin(target, iTween.Kind.Rotate, amount, time, delay, ease, loop);
    }

    public static void ScaleBy(this GameObject target, Vector3 amount, float time, float delay, EaseType ease, LoopType? loop = null)
    {
        iTween.Begin(target, iTween.Kind.Scale, amount, time, delay, ease, loop);
    }

    public static void ScaleTo(this GameObject target, Vector3 scale, float time, float delay)
    {
        iTween.Begin(target, iTween.Kind.ScaleTo, scale, time, delay, EaseType.easeInOutCubic, null);
    }
}

// One running tween on its GameObject. Changes are applied as deltas, so several tweens on one object add up.
public class iTween : MonoBehaviour
{
    internal enum Kind
    {
        Move,
        Rotate,
        Scale,
        ScaleTo
    }

    private Kind kind;
    private Vector3 amount;
    private float time;
    private float delay;
    private EaseType ease;
    private LoopType? loop;
    private bool started;
    private bool forward = true;
    private float elapsed;
    private Vector3 change;
    private float done;

    internal static void Begin(GameObject target, Kind kind, Vector3 amount, float time, float delay, EaseType ease, LoopType? loop)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.amount = amount;
        tween.time = time;
        tween.delay = delay;
        tween.ease = ease;
        tween.loop = loop;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    private void Update()
    {
        if (delay > 0f)
        {
            delay -= Time.deltaTime;
            return;
        }
        if (!started)
        {
            started = true;
            change = TotalChange();
        }

        elapsed += Time.deltaTime;
        float t = time > 0f ? Math.Min(elapsed / time, 1f) : 1f;
        float eased = Ease(forward ? t : 1f - t);
        Apply(eased - done);
        done = eased;
        if (t < 1f)
        {
            return;
        }

        elapsed = 0f;
        if (loop == null)
        {
            enabled = false;
            Destroy(this);
        }
        else if (loop == LoopType.pingPong)
        {
            forward = !forward;
        }
        else
        {
            Apply(-done);
            done = 0f;
        }
    }

    private Vector3 TotalChange()
    {
        Vector3 scale = transform.localScale;
        switch (kind)
        {
            case Kind.Move:
                return amount;
            case Kind.Rotate:
                return amount * 360f;
            case Kind.Scale:
                return new Vector3(scale.x * amount.x, scale.y * amount.y, scale.z * amount.z) - scale;
            default:
                return amount - scale;
        }
    }

    private void Apply(float part)
    {
        Vector3 step = change * part;
        if (kind == Kind.Move)
        {
            transform.Translate(step);
        }
        else if (kind == Kind.Rotate)
        {
            transform.Rotate(step);
        }
        else
        {
            transform.localScale = transform.localScale + step;
        }
    }

    private float Ease(float t)
    {
        const float back = 1.70158f;
        switch (ease)
        {
            case EaseType.easeInOutCubic:
                return t < 0.5f ? 4f * t * t * t : 1f - MathF.Pow(2f - 2f * t, 3f) / 2f;
            case EaseType.easeInExpo:
                return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
            case EaseType.easeInBack:
                return (back + 1f) * t * t * t - back * t * t;
            case EaseType.easeOutBack:
                float u = t - 1f;
                return 1f + (back + 1f) * u * u * u + back * u * u;
            case EaseType.easeOutBounce:
                return Bounce(t);
            default: // easeInOutElastic
                if (t <= 0f || t >= 1f)
                {
                    return t <= 0f ? 0f : 1f;
                }
                float wave = MathF.Sin((20f * t - 11.125f) * (2f * MathF.PI / 4.5f));
                return t < 0.5f
                    ? -MathF.Pow(2f, 20f * t - 10f) * wave / 2f
                    : MathF.Pow(2f, 10f - 20f * t) * wave / 2f + 1f;
        }
    }

    private static float Bounce(float t)
    {
        const float k = 7.5625f;
        if (t < 1f / 2.75f)
        {
            return k * t * t;
        }
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return k * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return k * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return k * t * t + 0.984375f;
    }
}
