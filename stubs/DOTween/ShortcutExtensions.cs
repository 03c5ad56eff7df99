// Stand-in for DOTween's shortcut extensions (DG.Tweening: ShortcutExtensions, DOTweenModuleUI/Sprite/Audio).
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener V3(Object o, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float d) =>
            DOTween.Run(o, get, (s, p) => set(Vector3.Lerp(s, end, p)), d);

        static Tweener Axis(Transform o, DOGetter<Vector3> get, DOSetter<Vector3> set, int i, float end, float d) =>
            DOTween.Float(o, () => i == 0 ? get().x : i == 1 ? get().y : get().z, x =>
            {
                Vector3 v = get();
                if (i == 0) v.x = x; else if (i == 1) v.y = x; else v.z = x;
                set(v);
            }, end, d);

        static Tweener Local(Transform t, int i, float end, float d) => Axis(t, () => t.localPosition, v => t.localPosition = v, i, end, d);
        static Tweener World(Transform t, int i, float end, float d) => Axis(t, () => t.position, v => t.position = v, i, end, d);

        /// <summary>
        /// Any mode other than Fast adds end to the start rotation in proportion to progress,
        /// unlike DOTween, where FastBeyond360 tweens to end as an absolute rotation.
        /// </summary>
        static Tweener Rot(Transform t, DOGetter<Quaternion> get, DOSetter<Quaternion> set, Vector3 end, float d, RotateMode mode) =>
            DOTween.Run(t, get, (s, p) => set(mode == RotateMode.Fast ? Quaternion.Slerp(s, Quaternion.Euler(end), p) : s * Quaternion.Euler(end * p)), d);

        static Tweener Punch(Transform t, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 punch, float d, int vibrato) =>
            DOTween.Run(t, get, (s, p) => set(s + punch * (System.MathF.Sin(p * System.MathF.PI * vibrato) * (1 - p))), d);

        static Tweener Col(Object o, DOGetter<Color> get, DOSetter<Color> set, Color end, float d) =>
            DOTween.Run(o, get, (s, p) => set(Color.Lerp(s, end, p)), d);

        static Tweener Fade(Object o, DOGetter<Color> get, DOSetter<Color> set, float end, float d) =>
            DOTween.Float(o, () => get().a, a => { Color c = get(); c.a = a; set(c); }, end, d);

        public static Tweener DOColor(this Camera target, Color endValue, float duration) => Col(target, () => target.backgroundColor, c => target.backgroundColor = c, endValue, duration);
        public static Tweener DOColor(this Material target, Color endValue, float duration) => Col(target, () => target.color, c => target.color = c, endValue, duration);
        public static Tweener DOColor(this Image target, Color endValue, float duration) => Col(target, () => target.color, c => target.color = c, endValue, duration);
        public static Tweener DOFade(this Image target, float endValue, float duration) => Fade(target, () => target.color, c => target.color = c, endValue, duration);
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) => Fade(target, () => target.color, c => target.color = c, endValue, duration);
        public static Tweener DOFade(this AudioSource target, float endValue, float duration) => DOTween.Float(target, () => target.volume, v => target.volume = v, endValue, duration);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rot(target, () => target.rotation, q => target.rotation = q, endValue, duration, mode);
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rot(target, () => target.localRotation, q => target.localRotation = q, endValue, duration, mode);

        /// <summary>
        /// snapping is ignored in this stub, whereas DOTween rounds the tweened values to integers
        /// when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => V3(target, () => target.position, v => target.position = v, endValue, duration);
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) => World(target, 0, endValue, duration);
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) => World(target, 1, endValue, duration);
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false) => World(target, 2, endValue, duration);
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) => Local(target, 0, endValue, duration);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) => Local(target, 1, endValue, duration);
        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) => Local(target, 2, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) => V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScaleY(this Transform target, float endValue, float duration) => Axis(target, () => target.localScale, v => target.localScale = v, 1, endValue, duration);

        /// <summary>
        /// elasticity is ignored in this stub, unlike DOTween, which uses it to shape the punch's
        /// swing back.
        /// </summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false) => Punch(target, () => target.localPosition, v => target.localPosition = v, punch, duration, vibrato);
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) => Punch(target, () => target.localScale, v => target.localScale = v, punch, duration, vibrato);
    }
}
