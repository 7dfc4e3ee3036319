/*
 * Promo panel with auto-scrolling strips: every frame it turns a time scale into a speed and
 * passes it to each IMovable child. Touches change the time scale, either by swipes or by pointer
 * height, and with no touch it eases back to 1 or -1. As strips wrap icons, OnItemRepositioned
 * gives each button the next app from the base class's items and items_order. It does this by
 * walking a head and a tail index in the scroll direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PromoPlugin
{
    public class PromoAnimatedUI : PromoUI
    {
        bool focus = false;

        [Header("Scroll settings")]
        float scroll_inertia = 0.3f;
        float swipe_threshold = 20f;
        float max_swipe_forse = 10;
        float scroll_acceleration = 15f;
        float scroll_speed = 25f;
        public bool use_swipe = true;
        Vector2 touch_pos = Vector2.zero;

        [Header("Objects")]
        public RectTransform scroller;

        IMovable[] movable_objects;
        /// <summary>
        /// head and tail are the positions in items_order of the first and last apps currently
        /// shown; tail starts at -1 so the first new button gets 0.
        /// </summary>
        int head = 0, tail = -1;
        float saved_speed = 0;
        float my_time_scale = 1;

        protected override void Awake()
        {
            base.Awake();
            // Passing true includes inactive children, so strips under disabled objects also
            // receive speeds.
            movable_objects = GetComponentsInChildren<IMovable>(true);
            Canvas parent_canvas = GetComponentInParent<Canvas>();
            if (parent_canvas != null)
                parent_canvas.pixelPerfect = false;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        void Update()
        {
            if (!focus && my_time_scale != 1)
            {
                // Example: a scale of 10, inertia 0.3 and a 0.016 s frame give 10 + (1 - 10) *
                // 0.0048 ≈ 9.96, so the decay is gradual; the sign keeps the last scroll
                // direction.
                my_time_scale = Mathf.Lerp(my_time_scale, Mathf.Sign(my_time_scale), Time.deltaTime * scroll_inertia);
                if (Mathf.Abs(my_time_scale) < 1.01f)
                    my_time_scale = Mathf.Sign(my_time_scale);
            }
            UpdateSpeed();
        }

        public void OnPointerDown (BaseEventData e)
        {
            focus = true;
            PointerEventData ed = e as PointerEventData;
            Vector2 ed_pos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(scroller, ed.position, Camera.main, out ed_pos);
            // Without swipes, pointer height sets the scale directly: at yMax it is -15, at 0 it
            // is 0, and at yMin it is 15 when the rect is centred on its pivot.
            if (use_swipe)
                touch_pos = ed_pos;
            else my_time_scale = -Mathf.Clamp(ed_pos.y, scroller.rect.yMin, scroller.rect.yMax) / scroller.rect.yMax * scroll_acceleration;
        }

        public void OnDrag(BaseEventData e)
        {
            if (focus)
            {
                PointerEventData ed = e as PointerEventData;
                Vector2 ed_pos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(scroller, ed.position, Camera.main, out ed_pos);
                if (use_swipe)
                    ProcessSwipe(ed_pos);
                else my_time_scale = -Mathf.Clamp(ed_pos.y, scroller.rect.yMin, scroller.rect.yMax) / scroller.rect.yMax * scroll_acceleration;
            }
        }

        void ProcessSwipe(Vector2 point)
        {
            float dist = Vector2.Distance(point, touch_pos);
            if (dist > swipe_threshold)
            {
                focus = false;
                // Example: a 40-unit upward swipe adds min(15 * 0.1 * 40 / 20, 15) = 3 to the
                // scale, and the total stays within ±10. Only the vertical sign counts, and
                // clearing focus allows one boost per touch.
                my_time_scale = Mathf.Clamp(Mathf.Clamp(scroll_acceleration * 0.1f * (dist / swipe_threshold), 0, scroll_acceleration) * Mathf.Sign(point.y - touch_pos.y) + my_time_scale,
                    -max_swipe_forse, max_swipe_forse);
            }          
        }

        public void OnPointerUp(BaseEventData e)
        {
            if (focus)
            {
                PointerEventData ed = e as PointerEventData;
                Vector2 ed_pos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(scroller, ed.position, Camera.main, out ed_pos);
                // Handles a release whose drag never crossed the threshold, judging the distance
                // at the release point.
                ProcessSwipe(ed_pos);
                focus = false;
            }
        }

        PackageData GetItem(int index)
        {
            return items[items_order[index]];
        }

        public void OnItemRepositioned(PromoButton item, int total)
        {
            int index = item.GetIndex();
            // A button still at -1 has never been filled, so it takes the slot after tail.
            if (index < 0)
                index = tail = FixIndex(tail + 1);
            else
            {
                // Mathf.Sign returns 1 for zero, so a stopped strip counts as moving forward.
                int dir = (int)Mathf.Sign(saved_speed);                
                bool one_is_small = items_order.Length > 1;
                // head and tail both step in the scroll direction; the wrapped button gets the new
                // tail when moving forward and the new head when moving back. When they are equal
                // and more than one app exists, forward motion advances only tail. Backward motion
                // advances head, and then tail as well, because the two no longer match.
                if (head != tail || (one_is_small && dir < 0)) head = FixIndex(head + dir);
                if (head != tail || (one_is_small && dir > 0)) tail = FixIndex(tail + dir);
                index = dir > 0 ? tail : head;
            }
            item.Init(GetItem(index), index);
        }

        int FixIndex(int index)
        {
            // Mathf.Repeat wraps the index into 0..Length-1; with five apps, -1 becomes 4 and 5
            // becomes 0.
            return (int)Mathf.Repeat(index, items_order.Length);
        }

        void UpdateSpeed()
        {
            // Multiplying by deltaTime gives a per-frame step, which MovableObject applies as-is
            // each Update.
            float cur_speed = (scroll_speed * my_time_scale) * Time.deltaTime;
            // Movables are updated only when the value changes.
            if (cur_speed != saved_speed)
            {
                saved_speed = cur_speed;
                if (movable_objects != null)
                    for (int i = 0; i < movable_objects.Length; i++)
                    {
                        movable_objects[i].SetSpeed(saved_speed);
                    }
            }
        }

        protected override void OnPackageReceived(PackageData data)
        {
            base.OnPackageReceived(data);
            RefreshUI();
        }

        protected override void RefreshUI()
        {
            // Every child is re-enabled before the base refresh runs.
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.SetActive(true);
            base.RefreshUI();
        }
    }
}
