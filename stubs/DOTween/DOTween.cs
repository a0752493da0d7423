// Stand-in for the tweening library (DG.Tweening): tweens and sequences on scaled or unscaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public enum UpdateType { Normal, Late, Fixed }

    public static class DOTween
    {
        internal static readonly List<Tween> _all = new List<Tween>();
        static DOTween() { Engine.OnReset += () => _all.Clear(); }

        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null) { }
        public static Sequence Sequence() => new Sequence();
        public static void KillAll(bool complete = false) { foreach (var t in _all.ToArray()) t.Kill(complete); }
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration) =>
            new Tweener(null, duration, () => { var s = getter(); return f => { var c = s; c.a = s.a + (endValue - s.a) * f; setter(c); }; });

        internal static void Fire(TweenCallback cb)
        {
            try { cb?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); if (Engine.ThrowErrors) throw; }
        }

        internal static void UpdateAll(float scaledDt, float unscaledDt)
        {
            foreach (var t in _all.ToArray())
            {
                if (t._killed || t._paused) continue;
                if (t.Dead) { t._killed = true; continue; }
                try { t.Advance(t._unscaled ? unscaledDt : scaledDt); }
                catch (Exception e) { t._killed = true; Debug.LogException(e); if (Engine.ThrowErrors) throw; }
            }
            _all.RemoveAll(t => t._killed);
        }
    }

    public abstract class Tween
    {
        internal readonly Object _target;
        internal float _duration, _elapsed;
        internal int _loops = 1, _doneLoops;
        internal bool _unscaled, _paused, _killed, _started;
        internal TweenCallback _onComplete;
        internal Tween(Object target) { _target = target; DOTween._all.Add(this); }

        internal virtual bool Dead => _target is not null && _target == null;
        internal virtual void Begin() { }
        internal abstract void Goto(float t);
        internal virtual void Rewind() { }

        internal void Advance(float dt)
        {
            if (!_started) { _started = true; Begin(); }
            _elapsed += dt;
            while (_elapsed >= _duration - 1e-5f)
            {
                Goto(_duration);
                if ((_loops >= 0 && ++_doneLoops >= _loops) || _duration <= 0) { _killed = true; DOTween.Fire(_onComplete); return; }
                _elapsed -= _duration;
                Rewind();
            }
            Goto(_elapsed);
        }

        public void Kill(bool complete = false)
        {
            if (_killed) return;
            _killed = true;
            if (!complete) return;
            if (!_started) { _started = true; Begin(); }
            Goto(_duration);
            DOTween.Fire(_onComplete);
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> _begin;
        Action<float> _apply;
        internal Tweener(Object target, float duration, Func<Action<float>> begin) : base(target) { _duration = duration; _begin = begin; }
        internal override void Begin() => _apply = _begin();
        internal override void Goto(float t) => _apply(_duration > 0 ? Math.Min(t / _duration, 1f) : 1f);
    }

    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; public bool done; }
        readonly List<Item> _items = new List<Item>();
        internal Sequence(Object target = null) : base(target) { }

        internal override bool Dead => base.Dead || _items.Exists(i => i.tween != null && i.tween.Dead);
        internal override void Rewind() { foreach (var i in _items) i.done = false; }
        internal override void Goto(float t)
        {
            foreach (var i in _items)
            {
                if (i.at > t + 1e-5f) break;
                if (i.done) continue;
                if (i.callback != null) { i.done = true; DOTween.Fire(i.callback); continue; }
                var tw = i.tween;
                if (!tw._started) { tw._started = true; tw.Begin(); }
                float local = Math.Min(t - i.at, tw._duration);
                if (local >= tw._duration - 1e-5f) { tw.Goto(tw._duration); tw.Rewind(); i.done = true; DOTween.Fire(tw._onComplete); }
                else tw.Goto(local);
            }
        }

        public Sequence Append(Tween t)
        {
            DOTween._all.Remove(t);
            _items.Add(new Item { at = _duration, tween = t });
            _duration += t._duration;
            return this;
        }
        public Sequence AppendInterval(float interval) { _duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback) { _items.Add(new Item { at = _duration, callback = callback }); return this; }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t._onComplete = action; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t._unscaled = isIndependentUpdate; return t; }
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween { t._unscaled = isIndependentUpdate; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t._loops = loops; return t; }
        public static T Play<T>(this T t) where T : Tween { t._paused = false; return t; }
        public static T Pause<T>(this T t) where T : Tween { t._paused = true; return t; }
    }
}
